/*
 * Shows the stored coin balance in the attached Text every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class CointText : MonoBehaviour
{
    public Text cointext;

    private void Awake()
    {
        cointext = gameObject.GetComponent<Text>();

    }

    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // The refresh is skipped when no object named CoinController exists in the scene.
        if (GameObject.Find("CoinController") != null)
        {
            cointext.text = CoinController.instance.GetCoinFromDevice().ToString();
        }
    }


}
