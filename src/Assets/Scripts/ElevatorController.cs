/*
 * Once the score reaches 1, rolls for an elevator every calculationTime seconds; on success it
 * switches itself off and activates and restarts the elevator's movement.
 */
using UnityEngine;

public class ElevatorController : MonoBehaviour
{
    public GameObject elevator;
    public float calculationTime;
    public int appearPossibility;
    private float timer;

    void Start()
    {
        
    }
    public void restart(){
        timer = 0;
    }

    void Update()
    {
        if(Refs.score >= 1 ){
            timer += Time.deltaTime;
            if(timer > calculationTime){
                timer = 0;
                // The roll is 0–99, so an appearPossibility of 25 wins on 75–99, a 25% chance per
                // check.
                if(Random.Range(0, 100) + appearPossibility >= 100){
                    GetComponent<ElevatorController>().enabled = false;
                    elevator.SetActive(true);
                    elevator.GetComponent<ElevatorMovement>().enabled = true;
                    elevator.GetComponent<ElevatorMovement>().Restart();
                }
            }
        }
    }
}
