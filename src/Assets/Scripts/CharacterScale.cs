/*
 * Animates a uniform scale up to 0.7 while up is set, or down to 0.3 while down is set, at
 * scaleSpeed per second, and clears the flag when the bound is reached.
 */
using UnityEngine;

public class CharacterScale : MonoBehaviour
{
    public float scaleSpeed;
    public bool up;
    public bool down;
    void Update()
    {
        if(up){
            transform.localScale += new Vector3(scaleSpeed, scaleSpeed, scaleSpeed) * Time.deltaTime;
            // Only x is tested. If up and down are both set, the two steps cancel each frame.
            if(transform.localScale.x >= 0.7f){
                up = false;
                transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
            }
        }
        if(down){
            transform.localScale -= new Vector3(scaleSpeed, scaleSpeed, scaleSpeed) * Time.deltaTime;
            if(transform.localScale.x <= 0.3f){
                down = false;
                transform.localScale = new Vector3(0.3f, 0.3f, 0.015f);
            }
        }
    }
}
