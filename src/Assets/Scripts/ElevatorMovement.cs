/*
 * Slides an elevator in from one side, holds it just inside that screen edge for waitingTime, then
 * slides it back out and deactivates it, re-enabling ElevatorController so another roll can
 * happen. Restart must be called before each run; it picks the side, the start height and the
 * screen limits and resets the flags. With gameOver set, it instead leaves at double speed toward
 * its side and deactivates without re-enabling the controller.
 */
using UnityEngine;

public class ElevatorMovement : MonoBehaviour
{
    public ElevatorController elevatorController;
    public bool gameOver;
    public float waitingTime;
    public float speed;
    private float timer;
    private float sign;
    private float leftScreenX;
    private float rightScreenX;
    private bool forward = true;
    public void Restart()
    {
        // The limits sit one unit inside the screen edges; the right edge uses the world x of
        // pixel Mathf.Min(Screen.width, Screen.height).
        leftScreenX = Camera.main.ScreenToWorldPoint(new Vector2(0, 0)).x + 1;
        rightScreenX = Camera.main.ScreenToWorldPoint(new Vector2(Mathf.Min(Screen.width, Screen.height), 0)).x - 1;
        // Mathf.Sign gives -1 for negative values and 1 for zero or above, so sign is ±1 and the
        // elevator starts at x = ±5, at a height of 5–9.
        sign = Mathf.Sign(Random.Range(-1f, 1f));
        transform.localPosition = new Vector3(sign * 5, Random.Range(5f, 9f), 10);
        forward = true;
        timer = 0;
        ElevatorCatch.valid = 1;
        gameOver = false; 
    }
    void Update()
    {
        if(!gameOver){
            if(sign < 0){
                if(forward){
                    // On the left side it moves right until it reaches leftScreenX, then holds
                    // there while counting time; e.g. a waitingTime of 2 releases it after just
                    // over 2 seconds.
                    if(transform.localPosition.x < leftScreenX){
                        transform.localPosition += new Vector3(speed * Time.deltaTime, 0, 0);
                    }else{
                        timer += Time.deltaTime;
                        transform.localPosition = new Vector3(leftScreenX, transform.localPosition.y, transform.localPosition.z);
                        if(timer > waitingTime){
                            timer = 0;
                            forward = false;
                        }
                    }
                }else{
                    if(transform.localPosition.x > -5){
                        transform.localPosition -= new Vector3(speed * Time.deltaTime, 0, 0);
                    }else{
                        // Re-enabling the controller here is what allows another elevator to be
                        // rolled.
                        elevatorController.enabled = true;
                        this.gameObject.SetActive(false);
                        forward= true;
                    }
                }
            }else{
                if(forward){
                    if(transform.localPosition.x > rightScreenX){
                        transform.localPosition -= new Vector3(speed * Time.deltaTime, 0, 0);
                    }else{
                        timer += Time.deltaTime;
                        transform.localPosition = new Vector3(rightScreenX, transform.localPosition.y, transform.localPosition.z);
                        if(timer > waitingTime){
                            timer = 0;
                            forward = false;
                        }
                    }
                }else{
                    if(transform.localPosition.x < 5){
                        transform.localPosition += new Vector3(speed * Time.deltaTime, 0, 0);
                    }else{
                        elevatorController.enabled = true;
                        this.gameObject.SetActive(false);
                        forward= true;
                    }
                }
            }
        }else{
            if(sign < 0){
                if(transform.localPosition.x > -5){
                    // The game-over path retreats at twice the speed and does not re-enable the
                    // controller.
                    transform.localPosition -= new Vector3(2*speed * Time.deltaTime, 0, 0);
                }else{
                    this.gameObject.SetActive(false);
                    forward= true;
                    gameOver = false;
                }
            }else{
                if(transform.localPosition.x < 5){
                    transform.localPosition += new Vector3(2*speed * Time.deltaTime, 0, 0);
                }else{
                    this.gameObject.SetActive(false);
                    forward= true;
                    gameOver = false;
                }
            }
        }
    }
}
