/*
 * Draws a dotted aiming line from this object while the mouse is pressed, dragged and released,
 * but only when the game is neither paused on a loss nor running. A fixed pool of dots is built
 * once in Awake. Each input frame sets Direction and DistanceOfDrag, which DrawDotLine turns into
 * dot positions and scales. HideDotLine collapses the dots and deactivates their parent.
 * ReloadDotLine separately uses the isHide flags to choose how many leading dots show their image.
 */
using UnityEngine;
using System.Collections.Generic;

public class TrajectoyLine02 : MonoBehaviour
{

     public static TrajectoyLine02 instance;

    public CircleCollider2D col;

    public LayerMask layer;

    public Camera cam;

    public Transform dot_parent;

    public GameObject dot_prefab;

    public int amountOfBall = 25;

    public List<Dot02> dots;

    private void MakeInstance()

    {

        if (instance == null)

            instance = this;

    }

    public Vector3 StartPos;

    public Vector3 EndPos;

    public Vector3 NewPos;

	
	public Vector3 Direction;
	
    public int Index;

    public float RayCast_size;

    public float Distance;

    public float DistanceOfDrag;

    public float DistanceLimit;

    public bool isEnemy;
	
	 public bool[] isHide;
	 
	
	

    void Awake()

    {

        cam = Camera.main;

        col = this.GetComponent<CircleCollider2D>();

        RayCast_size = col.bounds.size.x;

        dot_parent.gameObject.SetActive(false);

        // Overrides any inspector value so the mask holds layer 9 only.
        layer.value = 1 <<9;

        createDotLine();

        // Starts Index at the pool size, so every dot counts as visible until ReloadDotLine
        // recomputes it.
        Index = dots.Count;

        // Runs after the pool is built and keeps only the first instance as the shared one.
        MakeInstance();
		
		
    }
	
	

 void Update()

    {
		
		if(GamePlayController.instance.isPauseLose == false)
		
        mouseLine();
		 
		 
    }


private void createDotLine()//tạo dot line với số lượng là amountOfBall
    {
        for (int i = 0; i < amountOfBall; i++)
        {
            GameObject dot =  Instantiate(dot_prefab, transform.position, Quaternion.identity, dot_parent);
            dot.transform.localScale = new Vector3(1f, 1f, 1f);
            dot.GetComponent<Dot02>().Index = i;
            dots.Add(dot.GetComponent<Dot02>());
        }
	  // Sized to the pool, one flag per dot, all false at first.
	  isHide = new bool[dots.Count];
    }
		
	
	private void HideDotLine()//ẩn dot khi ở trạng thái chưa chạm kéo vào ball
    {
        isEnemy = false;
        for (int i = 0; i < dots.Count; i++)
        {      
            // Collapses every dot onto this object so nothing lingers at old positions when the
            // line is shown again.
            dots[i].worldPos = transform.position;
            dots[i].transform.position = transform.position;
        }
       
       dot_parent.gameObject.SetActive(false);
       DistanceOfDrag = 0;
    }

     private void ShowDotLine()//hiện dot khi trạng thái chạm kéo vào ball
    {
       dot_parent.gameObject.SetActive(true);
    }

    private void DrawDotLine()//điều chỉnh vị trí,kích thước của dot theo hướng kéo.
    {
        for (int i = 0; i < dots.Count; i++)
        {
		 // Distance only follows drags up to 5 units, so beyond that it keeps its last value and
		 // caps spacing and size; e.g. a drag of 3 spaces dot i at 0.36*(i+1) with scale 0.3.
		 if (DistanceOfDrag <=5)
		{
			Distance = DistanceOfDrag;
		}
		
          dots[i].worldPos = transform.position + Direction.normalized * Distance * (i + 1)* 0.12f;

          dots[i].localScale = new Vector3(1f, 1f, 1f) * Distance *0.1f;
		

        }


    }
	

	public void ReloadDotLine()//tắt các dot line bị trùng
	
	{
		// count reaches isHide.Length only when no flag is set; then all dots show. If isHide[3]
		// is the first true flag, dots 0-2 show and the rest hide.
		int count = 0;
		
		for (int i = 0; i <isHide.Length; i++)
		{
			if (isHide[i])
			{
				Index = i;
				break;
			}
			count++;
		}


    if (count == isHide.Length)
    {
        Index = dots.Count;
    }
	
		
		for(int i = 0; i < Index; i++)
		{
			dots[i].SetStateImg(true);
		}
		
		for(int i = Index; i < dots.Count; i++)
		{
			dots[i].SetStateImg(false);
		}
	}

    private void mouseLine()//điều khiển ball theo cơ chế kéo và thả
    {
        if (!GamePlayController.instance.Run)
        {


            if (Input.GetMouseButtonDown(0))
            {
                StartPos = cam.ScreenToWorldPoint(Input.mousePosition);
                // On press the direction is measured from the fixed point (2, 5) rather than from
                // a drag.
                EndPos = new Vector2(2, 5);
                Direction = StartPos - EndPos;
                DrawDotLine();
                ShowDotLine();
            }

            if (Input.GetMouseButtonUp(0))
            {
                EndPos = cam.ScreenToWorldPoint(Input.mousePosition);
                Direction = StartPos - EndPos;
                DistanceOfDrag = Vector2.Distance(StartPos, EndPos);
                DrawDotLine();
                if (DistanceOfDrag >= 2.5f)
                {
                    if (Player.instance.limitAngle <= 5)
                    {
                        HideDotLine();
                    }
                    else if (Player.instance.limitAngle >= 175)
                    {
                        HideDotLine();
                    }
                    else if (Player.instance.direction.y < 0)
                    {
                        HideDotLine();
                    }
                }
                // Runs on every release, whatever the checks above decided.
                HideDotLine();
            }

            if (Input.GetMouseButton(0))
            {
                EndPos = cam.ScreenToWorldPoint(Input.mousePosition);
                Direction = StartPos - EndPos;
                DistanceOfDrag = Vector2.Distance(StartPos, EndPos);
                DrawDotLine();

                // Past 2.5 units, a near-flat player angle or a downward player direction hides
                // the line; it stays hidden until the next press, because only a press calls
                // ShowDotLine.
                if (DistanceOfDrag >= 2.5f)
                {
                    if (Player.instance.limitAngle <= 5)
                    {
                        HideDotLine();
                    }
                    else if (Player.instance.limitAngle >= 175)
                    {
                        HideDotLine();
                    }
                    else if (Player.instance.direction.y < 0)
                    {
                        HideDotLine();
                    }
                }
            }
        }
    }

}
