/*
 * Drives a track circle. It records its spawn index, rotates its inner child around the circle's
 * local position, may place one gem on a ring just outside the collider, and recycles itself once
 * it falls below the camera. gemsValid must run first; Update then instantiates the gem when the
 * circle's top comes within the camera's upper edge.
 */
using UnityEngine;

public class CircleStart : MonoBehaviour
{
    public bool multipleGemsPick;
    public int number;
    public float scaleMin;
    public float scaleMax;
    public float speedMin;
    public float speedMax;
    public float xMin;
    public float xMax;
    public float randSpeed;
    public bool gemValid1;
    private Vector2 gemPos;
    private bool gemValid;
    public static float scaleTime = 2;
    private float height;
    private Transform child;

    void Awake(){
        // Awake runs during Instantiate, so number is set before any caller can use gemsValid.
        number = SpawnCircles.skaitliukas;
    }

    private void Start()
    {
        randSpeed = Mathf.Sign(Random.Range(-1, 1)) * Mathf.Min(PlayerControl.maxCircleSpeed, Random.Range(speedMin, speedMax));
        child = transform.GetChild(0).GetChild(0).transform;
    }
    public void gemsValid(){
        // Every fifth circle (number divisible by 5, including 0) never gets a gem. Otherwise a
        // roll of 0–100 plus appearPosibility must reach 100; e.g. 30 succeeds on rolls 70–100, 31
        // chances in 101.
        if(number % 5 != 0 && Random.Range(0,101) +  GameObject.FindGameObjectWithTag("Refs").GetComponent<Refs>().SpawnCircles.GetComponent<SpawnCircles>().appearPosibility >= 100){
            gemValid = true;
            // A random direction times the child's x scale times the collider radius plus 0.6 puts
            // the gem just beyond the rim.
            gemPos = Random.insideUnitCircle.normalized * transform.GetChild(0).localScale.x * (transform.GetChild(0).GetChild(0).GetComponent<CircleCollider2D>().radius + 0.6f) + new Vector2(transform.position.x, transform.position.y);
            // The right limit is the world x of pixel Mathf.Min(Screen.width, Screen.height),
            // which is the screen width when the height is larger.
            if(gemPos.x < Camera.main.ScreenToWorldPoint(new Vector3(0,0,0)).x || gemPos.x > Camera.main.ScreenToWorldPoint(new Vector3(Mathf.Min(Screen.width, Screen.height), 0, 0)).x){
                gemValid = false;
            }
        }
    }
    void Update()
    {
        child.RotateAround(transform.localPosition,Vector3.forward, randSpeed * Time.deltaTime * Refs.speedScale);
        if(gemValid){
            float camHeight = Camera.main.transform.position.y;
            if(camHeight + 5 > transform.position.y + transform.GetChild(0).GetChild(0).GetComponent<CircleCollider2D>().radius * transform.GetChild(0).localScale.x){
                gemValid = false;
                // Rolls 0–99; values above redAppearPosibility give a normal gem, so 20 gives a
                // red gem on 21 of 100 rolls.
                if(Random.Range(0, 100) > GameObject.FindGameObjectWithTag("Refs").GetComponent<Refs>().SpawnCircles.GetComponent<SpawnCircles>().redAppearPosibility){
                    Instantiate(GameObject.FindGameObjectWithTag("Refs").GetComponent<Refs>().SpawnCircles.GetComponent<SpawnCircles>().gem ,gemPos, Quaternion.identity);
                }else{
                    Instantiate(GameObject.FindGameObjectWithTag("Refs").GetComponent<Refs>().SpawnCircles.GetComponent<SpawnCircles>().gemRed ,gemPos, Quaternion.identity);
                }
            }
        }
        if(transform.position.y + 7.42f < Camera.main.transform.position.y - 5){
            GameObject.FindGameObjectWithTag("Refs").GetComponent<Refs>().SpawnCircles.GetComponent<SpawnCircles>().SpawnAdditional();
            GameObject.FindGameObjectWithTag("Refs").GetComponent<Refs>().SpawnCircles.GetComponent<SpawnCircles>().circles.RemoveAt(0);
            Destroy(gameObject);
        }
    }
}
