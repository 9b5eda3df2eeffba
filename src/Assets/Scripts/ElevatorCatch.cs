/*
 * Pulls a caught elevator toward local (0, 4.98, 10), stepping x and y separately at speed units
 * per second and snapping each axis once it is within atstumas. When both axes snap in the same
 * frame, it disables itself, spawns the elevator background at the camera and starts the child
 * animation. It then wipes every obstacle, gem and rock, adds 5 to the score and hands control
 * back to SpawnCircles through afterElevator.
 */
using UnityEngine;

public class ElevatorCatch : MonoBehaviour
{
    public GameObject elevator_background;
    private bool ix = false;
    private bool iy = false;
    public float speed = 10;
    public float atstumas = 0.15f;
    public static int valid = 1;
    void Start()
    {
        
    }
    void Update()
    {
        // E.g. x = -1 with speed 10 and 0.016 s frames moves 0.16 per frame and snaps after about
        // six frames.
        if(Mathf.Abs(transform.localPosition.x) < atstumas){
            ix = true;
            transform.localPosition = new Vector3(0, transform.localPosition.y, 10);
        }else{
            ix = false;
            if(transform.localPosition.x < 0){
                transform.localPosition += new Vector3(speed * Time.deltaTime,0,0);
            }else{
                transform.localPosition -= new Vector3(speed * Time.deltaTime,0,0);
            }
        }
        if(Mathf.Abs(transform.localPosition.y - 4.98f) < atstumas){
            iy = true;
            transform.localPosition = new Vector3(transform.localPosition.x, 4.98f, 10);
        }else{
            iy = false;
            if(transform.localPosition.y < 4.98f){
                transform.localPosition += new Vector3(0,speed * Time.deltaTime,0);
            }else{
                transform.localPosition -= new Vector3(0,speed * Time.deltaTime,0);
            }
        }
        // ix and iy are recomputed every frame, so both must hold in one frame; disabling the
        // component keeps this block from repeating.
        if(ix && iy){
            GetComponent<ElevatorCatch>().enabled = false;
            transform.localPosition = new Vector3(0,4.98f,10);
            Instantiate(elevator_background,new Vector3(Camera.main.transform.position.x, Camera.main.transform.position.y, 0), Quaternion.identity);
            GetComponentInChildren<Animator>().SetTrigger("start");
            clearAll();
            Refs.score += 5;
            GameObject.FindGameObjectWithTag("Refs").GetComponent<Refs>().SpawnCircles.GetComponent<SpawnCircles>().afterElevator();
            SpawnExplosion.valid = 0;
        }
    }
    /// <summary>
    /// Destroys the listed circles and every object carrying the obstacle, gem and rock tags, then
    /// empties the list. Destroy is deferred to the end of the frame, so the list is not changed
    /// while it is walked.
    /// </summary>
    private void clearAll(){
        foreach(GameObject obj in GameObject.FindGameObjectWithTag("Refs").GetComponent<Refs>().SpawnCircles.GetComponent<SpawnCircles>().circles){
            Destroy(obj);
        }
        GameObject[] circles_to_delete;
        circles_to_delete = GameObject.FindGameObjectsWithTag("OneLine");
        foreach(GameObject obj in circles_to_delete){
            Destroy(obj);
        }
        circles_to_delete = GameObject.FindGameObjectsWithTag("MultipleLine");
        foreach(GameObject obj in circles_to_delete){
            Destroy(obj);
        }
        circles_to_delete = GameObject.FindGameObjectsWithTag("Gem");
        foreach(GameObject obj in circles_to_delete){
            Destroy(obj);
        }
        circles_to_delete = GameObject.FindGameObjectsWithTag("Rock");
        foreach(GameObject obj in circles_to_delete){
            Destroy(obj);
        }
        circles_to_delete = GameObject.FindGameObjectsWithTag("Big");
        foreach(GameObject obj in circles_to_delete){
            Destroy(obj);
        }
        circles_to_delete = GameObject.FindGameObjectsWithTag("Vertical");
        foreach(GameObject obj in circles_to_delete){
            Destroy(obj);
        }
        circles_to_delete = GameObject.FindGameObjectsWithTag("WindUp");
        foreach(GameObject obj in circles_to_delete){
            Destroy(obj);
        }
        GameObject.FindGameObjectWithTag("Refs").GetComponent<Refs>().SpawnCircles.GetComponent<SpawnCircles>().circles.Clear();
    }
}
