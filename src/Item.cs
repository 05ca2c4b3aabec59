/*
 * Drives one pickup. Each time the game's score rises, the pickup slides one row (150 units) down,
 * and when a ball clone touches it, it acts according to its tag. Ball pickups raise Player's
 * pending ball count, coins add to the stored coins, the bomb spawns its effect, lasers send two
 * beams along the row or column, and bounce items only play a sound. Laser and bounce items are
 * not destroyed on contact but flagged and removed when the next turn starts; touching the Ground
 * removes any item.
 */
using UnityEngine;

public class Item : MonoBehaviour
{
    public AudioClip _Sound_Effect;
    public GameObject _PS_Effect;
    /// <summary>
    /// True while the item slides toward vec_temp.
    /// </summary>
    bool isDownY;
    int temp;
    Player player;
    public int Type;
    /// <summary>
    /// Target of the current slide; SaveGame reads it to work out the stored cell.
    /// </summary>
    public Vector3 vec_temp;
    public bool isDestroyNextTurn;
    RectTransform rectTransform;

    // Use this for initialization
    void Start()
    {
        player = Player.instance;
        rectTransform = GetComponent<RectTransform>();
        // Starting one below the current score makes the first Update move the item down a row
        // right after it spawns.
        temp = GamePlayController.instance.score_int - 1;
    }

    // Update is called once per frame
    void Update()
    {
        downYEveryTurn();
    }

    private void OnTriggerEnter2D(Collider2D target)
    {

        if (target.tag == "Ground")
        {
            Destroy(gameObject);
            
        }
        if (gameObject.tag == "IncreaseBall")
        {
            if (target.tag == "Clone")
            {
                player.temp_numberclone++;
                // PlayClipAtPoint plays through a temporary source, so the sound outlasts this
                // object's Destroy.
                AudioSource.PlayClipAtPoint(_Sound_Effect, transform.position);
                Destroy(gameObject);
            }
        }
        else if (gameObject.tag == "Coin")
        {
            if (target.tag == "Clone")
            {
                
                if(CoinController.instance != null)
                {
                    CoinController.instance.AddCoinToDevice(1);
                }
                if(GamePlayController.instance != null)
                {
                    GamePlayController.instance.ReloadCoinText();
                }
                AudioSource.PlayClipAtPoint(_Sound_Effect, transform.position);
                Destroy(gameObject);
            }
        }
        else if (gameObject.tag == "BoomItem")
        {
            if (target.tag == "Clone")
            {
                Instantiate(_PS_Effect, transform.position, Quaternion.identity, IBAC.instance.item_group);
                AudioSource.PlayClipAtPoint(_Sound_Effect, transform.position);
                Destroy(gameObject);
            }

        }
        else if (gameObject.tag == "LaserItem_Horizontal")
        {
            if (target.tag == "Clone")
            {
                GameObject cloneEffect = Instantiate(_PS_Effect);
                cloneEffect.transform.SetParent(IBAC.instance.item_group);
                cloneEffect.transform.localScale = new Vector3(1, 1, 1);
                // Two beams start outside the grid, at x 1000 and -1000 on this item's row, and
                // travel inward according to LaserBeam_Horizontal's direction sign.
                cloneEffect.transform.localPosition = new Vector3(1000, transform.localPosition.y, transform.localPosition.z);
                cloneEffect.transform.localRotation = Quaternion.identity;
                cloneEffect.GetComponent<LaserBeam_Horizontal>().direction = 1;

                GameObject cloneEffect2 = Instantiate(_PS_Effect);
                cloneEffect2.transform.SetParent(IBAC.instance.item_group);
                cloneEffect2.transform.localScale = new Vector3(1, 1, 1);
                cloneEffect2.transform.localPosition = new Vector3(-1000, transform.localPosition.y, transform.localPosition.z);
                cloneEffect2.transform.localRotation = Quaternion.identity;
                cloneEffect2.GetComponent<LaserBeam_Horizontal>().direction = -1;

                AudioSource.PlayClipAtPoint(_Sound_Effect, transform.position);
                // The item stays in place so later balls this turn can trigger it again;
                // downYEveryTurn removes it when the next turn starts.
                isDestroyNextTurn = true;
            }
        }
        else if (gameObject.tag == "LaserItem_Vertical")
        {
            if (target.tag == "Clone")
            {
                GameObject cloneEffect = Instantiate(_PS_Effect);
                cloneEffect.transform.SetParent(IBAC.instance.item_group);
                cloneEffect.transform.localScale = new Vector3(1, 1, 1);
                // Same as the horizontal laser, but the beams start at y 1200 and -1200 in this
                // item's column.
                cloneEffect.transform.localPosition = new Vector3(transform.localPosition.x, 1200, transform.localPosition.z);
                cloneEffect.transform.localRotation = Quaternion.identity;
                cloneEffect.GetComponent<LaserBeam_Vertical>().direction = 1;

                GameObject cloneEffect2 = Instantiate(_PS_Effect);
                cloneEffect2.transform.SetParent(IBAC.instance.item_group);
                cloneEffect2.transform.localScale = new Vector3(1, 1, 1);
                cloneEffect2.transform.localPosition = new Vector3(transform.localPosition.x, -1200, transform.localPosition.z);
                cloneEffect2.transform.localRotation = Quaternion.identity;
                cloneEffect2.GetComponent<LaserBeam_Vertical>().direction = -1;

                AudioSource.PlayClipAtPoint(_Sound_Effect, transform.position);
                isDestroyNextTurn = true;
            }
        }
        else if (gameObject.tag == "BounceItem")
        {
            if (target.tag == "Clone")
            {
                AudioSource.PlayClipAtPoint(_Sound_Effect, transform.position);
                isDestroyNextTurn = true;
            }
        }
    }

    void downYEveryTurn()
    {
        // Runs once per score change. Example: an item spawned at score 5 has temp 4, so its first
        // Update sets vec_temp 150 lower and temp to 5.
        if (temp < GamePlayController.instance.score_int)
        {
            if (isDestroyNextTurn)
            {
                Destroy(gameObject);
            }
            vec_temp = new Vector3(rectTransform.localPosition.x, rectTransform.localPosition.y - 150, rectTransform.localPosition.z);
            isDownY = true;
            temp = GamePlayController.instance.score_int;
        }
        if (isDownY)
        {
            // Moves 5 units per frame, not per second, so a 150-unit step takes 30 frames.
            // MoveTowards lands exactly on the target, so the equality check below is met.
            rectTransform.localPosition = Vector3.MoveTowards(rectTransform.localPosition, vec_temp, 5);
            if (rectTransform.localPosition.y == vec_temp.y)
            {
                isDownY = false;
            }
        }
    }
}
