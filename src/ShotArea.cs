using UnityEngine;

/// <summary>
/// Trigger band along the bottom. It catches the balls that come back: the first one of a turn
/// sets where the Player launches the next volley, and every one is called back to the Player.
/// </summary>
public class ShotArea : MonoBehaviour
{
    public static ShotArea instance;
    public bool firstClone;

    void Awake()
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

    void OnTriggerEnter2D(Collider2D target)
    {
        if (target.tag != "Clone")
        {
            return;
        }
        CloneBall clone = target.GetComponent<CloneBall>();
        // A ball just fired starts inside the band; it is caught only after it has hit something.
        if (!clone.IsCollision)
        {
            return;
        }
        if (!firstClone)
        {
            firstClone = true;
            Transform player = Player.instance.transform;
            player.position = new Vector3(target.transform.position.x, player.position.y, player.position.z);
        }
        clone.isCallBack = true;
    }
}
