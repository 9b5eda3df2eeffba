/*
 * Spins a circle's child in place at a random speed, picks a random side for the parent's MoveOut,
 * and removes the whole parent once it falls far enough below the camera, asking SpawnCircles for
 * a replacement.
 */
using UnityEngine;

public class CircleOnBigStart : MonoBehaviour
{
    public float scaleMin;
    public float scaleMax;
    public float speedMin;
    public float speedMax;
    public float randSpeed;
    public bool gemValid1;
    private Vector2 gemPos;
    private float height;
    private Transform child;
    private void Start()
    {
        // Random.Range(-1, 1) with ints yields -1 or 0, and Mathf.Sign(0) is 1, so the direction
        // is ±1 at even odds; the magnitude is capped at PlayerControl.maxCircleSpeed.
        randSpeed = Mathf.Sign(Random.Range(-1, 1)) * Mathf.Min(PlayerControl.maxCircleSpeed, Random.Range(speedMin, speedMax));
        child = transform.GetChild(0).transform;
        if (Random.Range(0, 2) > 0)
        {
            transform.parent.transform.GetComponent<MoveOut>().left = false;
        }
        else
        {
            transform.parent.transform.GetComponent<MoveOut>().left = true;
        }
    }
    void Update()
    {
        child.RotateAround(child.position,transform.forward, randSpeed * Time.deltaTime * Refs.speedScale);
        // Fires when y < camera y − 12.42; e.g. with the camera at 20 it is removed below 7.58.
        if(transform.position.y + 7.42f < Camera.main.transform.position.y - 5){
            GameObject.FindGameObjectWithTag("Refs").GetComponent<Refs>().SpawnCircles.GetComponent<SpawnCircles>().SpawnAdditional();
            GameObject.FindGameObjectWithTag("Refs").GetComponent<Refs>().SpawnCircles.GetComponent<SpawnCircles>().circles.RemoveAt(0);
            Destroy(transform.parent.gameObject);
        }
    }
}
