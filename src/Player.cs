using System.Collections;
using UnityEngine;

/// <summary>
/// The launcher at the bottom of the board. A pull back and release fires the volley; when every
/// ball is back, the next turn starts.
/// </summary>
public class Player : MonoBehaviour
{
    public static Player instance;
    public GameObject ball;
    public bool startNextTurn;
    public int numberClone = 1;
    public int temp_numberclone = 1;
    public Vector2 direction;
    public float limitAngle;
    public float timeBetweenBalls = 0.08f;

    Vector2 pressPos;
    bool isAiming;
    bool isFiring;
    int ballsToFire;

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

    void Update()
    {
        if (isFiring)
        {
            // The turn ends once every ball has been fired and none is left on the board.
            if (ballsToFire == 0 && FindObjectsOfType<CloneBall>().Length == 0)
            {
                isFiring = false;
                numberClone = temp_numberclone;
                startNextTurn = true;
            }
            return;
        }
        if (GamePlayController.instance.Run || GamePlayController.instance.isPauseLose)
        {
            isAiming = false;
            return;
        }
        if (Input.GetMouseButtonDown(0))
        {
            pressPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            isAiming = true;
        }
        if (!isAiming)
        {
            return;
        }
        // Pull back to aim: the shot goes from the current pointer toward the press point.
        direction = pressPos - (Vector2)Camera.main.ScreenToWorldPoint(Input.mousePosition);
        limitAngle = Vector2.Angle(direction, Vector2.right);
        if (Input.GetMouseButtonUp(0))
        {
            isAiming = false;
            if (direction.magnitude >= 2.5f && limitAngle > 5 && limitAngle < 175 && direction.y >= 0)
            {
                StartCoroutine(Fire());
            }
        }
    }

    IEnumerator Fire()
    {
        GamePlayController.instance.Run = true;
        isFiring = true;
        Vector3 from = transform.position;
        for (ballsToFire = numberClone; ballsToFire > 0; ballsToFire--)
        {
            GameObject clone = Instantiate(ball, from, Quaternion.identity, transform.parent);
            clone.transform.localScale = new Vector3(1, 1, 1);
            yield return new WaitForSeconds(timeBetweenBalls);
        }
    }

    /// <summary>
    /// The volley's aim, long enough that CloneBall's clamp sets the speed.
    /// </summary>
    public Vector2 takeDirection()
    {
        return direction.normalized * 500f;
    }
}
