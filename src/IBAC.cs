/*
 * Spawns the pickups that come with each new block row and rebuilds saved pickups on continue.
 * GamePlayController calls randomPos once per turn; it picks distinct columns at y 600 for a ball
 * pickup and a coin, and on every third call, counted in count, a special item as well.
 * LoadGame_Continue_SpawnItems turns a saved cell index back into a local position with the same
 * formula the block loader uses.
 */
using UnityEngine;

public class IBAC : MonoBehaviour
{
    public static IBAC instance;
    /// <summary>
    /// Counts randomPos calls from 1 to 3; the third call adds a special item and resets it to 0.
    /// </summary>
    private int count;
    public Transform item_group;
    public GameObject ball;
    public GameObject coin;
    public GameObject boomItem;
    public GameObject bounceItem;
    public GameObject laserItem_Horizontal;
    public GameObject laserItem_Vertical;
    int[] pos;
    // Use this for initialization
    void Start()
    {
        MakeInstance();
    }
    private void MakeInstance()
    {
        if (instance == null)
        {
            instance = this;
        }
    }
    public void randomPos()
    {
        count++;
        if (count == 3)
        {
            // Three distinct columns on the third call, two otherwise.
            pos = new int[3];

        }
        else
        {
            pos = new int[2];

        }
        // Uses the same distinct-column reroll as startTurn: the loop ends only after a full pass
        // over earlier entries finds no match.
        for (int i = 0; i < pos.Length; i++)
        {
            pos[i] = Random.Range(-3, 4);
            if (i > 0)
            {
                int j = 0;
                int c = 0;
                do
                {
                    if (j >= i)
                    {
                        j = 0;
                        c = 0;
                    }
                    if (pos[i] == pos[j])
                    {
                        pos[i] = Random.Range(-3, 4);
                    }
                    else
                    {
                        c++;
                    }
                    j++;
                } while (c < i);
            }
        }
        int x;
        x = pos[0];
        GameObject clone;
        clone = Instantiate(ball);
        clone.transform.SetParent(item_group.transform);
        clone.transform.localPosition = new Vector2((150 * x), 600);
        clone.transform.localRotation = Quaternion.identity;
        clone.transform.localScale = new Vector3(1, 1, 1);
        // Type is the id that SaveGame stores and LoadGame_Continue_SpawnItems switches on: 1
        // ball, 2 coin, 3 bomb, 4 bounce, 5 and 6 lasers.
        clone.GetComponent<Item>().Type = 1;

        x = pos[1];
        clone = Instantiate(coin);
        clone.transform.SetParent(item_group.transform);
        clone.transform.localPosition = new Vector2((150 * x), 600);
        clone.transform.localRotation = Quaternion.identity;
        clone.transform.localScale = new Vector3(1, 1, 1);
        clone.GetComponent<Item>().Type = 2;

        if (count == 3)
        {
            // Draws 2 to 6, the upper bound 7 left out; a 2 falls to the default, which is a
            // bomb.
            int randomItem = Random.Range(2, 7 );
            x = pos[2];
            // With 2 going to default, the bomb comes out 2 times in 5 and each other item 1 time
            // in 5.
            switch (randomItem)
            {
                case 3:
                    clone = Instantiate(boomItem);
                    clone.GetComponent<Item>().Type = 3;
                    break;
                case 4:
                    clone = Instantiate(bounceItem);
                    clone.GetComponent<Item>().Type = 4;
                    break;
                case 5:
                    clone = Instantiate(laserItem_Horizontal);
                    clone.GetComponent<Item>().Type = 5;
                    break;
                case 6:
                    clone = Instantiate(laserItem_Vertical);
                    clone.GetComponent<Item>().Type = 6;
                    break;
                default:
                    clone = Instantiate(boomItem);
                    clone.GetComponent<Item>().Type = 3;
                    break;
            }
            clone.transform.SetParent(item_group.transform);
            clone.transform.localPosition = new Vector2((150 * x), 600);
            clone.transform.localRotation = Quaternion.identity;
            clone.transform.localScale = new Vector3(1, 1, 1);

            count = 0;
        }


    }

    public void LoadGame_Continue_Group()
    {
        for (int i = 0; i < SaveGameController.instance.AMOUNTOFBOX; i++)
        {
            if (SaveGameController.instance.GetValue_Items(i) != 0)
            {
                LoadGame_Continue_SpawnItems(i);
            }
        }
    }
    public void LoadGame_Continue_SpawnItems(int _pos)
    {
        // Example: index 30 gives y = 30 / 7 - 3 = 1 and x = 30 - 28 - 3 = -1, which is position
        // (-150, 150).
        int y = (_pos / 7) - 3;
        int x = _pos - ((y + 3) * 7) - 3;

        GameObject clone;
        switch (SaveGameController.instance.GetValue_Items(_pos))
        {
            case 1: 
                
                 clone = Instantiate(ball);
                clone.GetComponent<Item>().Type = 1;
                break;
            case 2:
                 clone = Instantiate(coin);
                clone.GetComponent<Item>().Type = 2;
                break;
            case 3:
                 clone = Instantiate(boomItem);
                clone.GetComponent<Item>().Type = 3;
                break;
            case 4:
                 clone = Instantiate(bounceItem);
                clone.GetComponent<Item>().Type = 4;
                // Restoring a bounce or vertical laser item restarts the three-call cycle.
                count = 0;
                break;
            case 5:
                 clone = Instantiate(laserItem_Horizontal);
                clone.GetComponent<Item>().Type = 5;
                break;
            case 6:
                 clone = Instantiate(laserItem_Vertical);
                clone.GetComponent<Item>().Type = 6;
                count = 0;
                break;
            default:
                 clone = Instantiate(boomItem);
                clone.GetComponent<Item>().Type = 2;
                break;
        }
        clone.transform.SetParent(item_group.transform);
        clone.transform.localPosition = new Vector2((150 * x), (150 * y));
        clone.transform.localRotation = Quaternion.identity;
        clone.transform.localScale = new Vector3(1, 1, 1);
    }
}
