using UnityEngine;

public class LaserBeam_Skill01 : MonoBehaviour
{

    public int direction;
    public float speed;
    // Destroy waits for the end of the frame, so a second hit or the top can come first.
    bool counted;

    // Update is called once per frame
    void Update()
    {
        transform.Translate(Vector2.up * (-1) * direction * speed * Time.deltaTime);
        if (transform.localPosition.y >= 2000)
        {
            CheckSkillCount();
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.tag == "Enemy")
        {
            CheckSkillCount();
        }
    }

    /// <summary>
    /// Every beam counts once, whether it hits a block or leaves the top at y 2000. When the
    /// seventh one lands, the next turn starts.
    /// </summary>
    void CheckSkillCount()
    {
        if (counted)
        {
            return;
        }
        counted = true;
        Skill.instance.count++;
        if (Skill.instance.count >= 7)
        {
            Player.instance.startNextTurn = true;
        }
        Destroy(gameObject);
    }
}
