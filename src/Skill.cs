using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Skill 01: seven beams travel up the columns, each destroying the first block it meets. The beams
/// count themselves in count, and LaserBeam_Skill01 starts the next turn after the seventh.
/// </summary>
public class Skill : MonoBehaviour
{
    public static Skill instance;
    public GameObject btn_Skill01;
    public GameObject beam_Skill01;
    public int count;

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

    public void func_Skill01()
    {
        if (GamePlayController.instance.Run)
        {
            return;
        }
        btn_Skill01.GetComponent<Button>().interactable = false;
        count = 0;
        GamePlayController.instance.Run = true;
        // One beam under each column, from x -450 to 450, sent up by direction -1.
        for (int x = -3; x <= 3; x++)
        {
            GameObject clone = Instantiate(beam_Skill01);
            clone.transform.SetParent(IBAC.instance.item_group);
            clone.transform.localScale = new Vector3(1, 1, 1);
            clone.transform.localPosition = new Vector3(150 * x, -900, 0);
            clone.transform.localRotation = Quaternion.identity;
            clone.GetComponent<LaserBeam_Skill01>().direction = -1;
        }
    }
}
