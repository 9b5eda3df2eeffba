/*
 * Gives a vertical obstacle a random x between xMin and xMax and orients it toward the side of the
 * screen it lands on. Like the other circle starters, it then spins its child and recycles the
 * parent once it falls below the camera.
 */
using UnityEngine;

public class CircleOnlyVerticalStart : MonoBehaviour
{
    public float scaleMin;
    public float scaleMax;
    public float speedMin;
    public float speedMax;
    public float xMin;
    public float xMax;
    public float randSpeed;
    public bool gemValid1;
    private Vector2 gemPos;
    public static float scaleTime = 2;
    private float height;
    private Transform child;
    private void Start()
    {
        // The direction is -1 or +1 at even odds, since Mathf.Sign(0) is 1, and the speed is
        // capped at PlayerControl.maxCircleSpeed.
        randSpeed = Mathf.Sign(Random.Range(-1, 1)) * Mathf.Min(PlayerControl.maxCircleSpeed, Random.Range(speedMin, speedMax));
        child = transform.GetChild(0).transform;
        transform.parent.transform.position = new Vector3(Random.Range(xMin,xMax), transform.parent.transform.position.y, transform.parent.transform.position.z);
        // An x of exactly 0 counts as the left side; on the right, the parent's second child is
        // mirrored by a -1 x scale.
        if(transform.parent.transform.position.x > 0){
            transform.parent.transform.GetComponent<MoveOut>().left = false;
            transform.parent.transform.GetChild(1).localScale = new Vector3(-1,1,1);
        }else{
            transform.parent.transform.GetComponent<MoveOut>().left = true;
            transform.parent.transform.GetChild(1).localScale = new Vector3(1,1,1);
        }
        // Called only after the parent has its final x and mirroring.
        transform.parent.transform.GetComponent<SetupVertical>().gemValids();
    }
    void Update()
    {
        child.RotateAround(child.position,Vector3.forward, randSpeed * Time.deltaTime * Refs.speedScale);
        if(transform.position.y + 7.42f < Camera.main.transform.position.y - 5){
            GameObject.FindGameObjectWithTag("Refs").GetComponent<Refs>().SpawnCircles.GetComponent<SpawnCircles>().SpawnAdditional();
            GameObject.FindGameObjectWithTag("Refs").GetComponent<Refs>().SpawnCircles.GetComponent<SpawnCircles>().circles.RemoveAt(0);
            Destroy(transform.parent.gameObject);
        }
    }
}
