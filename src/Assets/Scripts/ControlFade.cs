using UnityEngine;

public class ControlFade : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    /// <summary>
    /// Calls must pair with controlRemove. The counter has no lower bound and can go negative.
    /// </summary>
    public void controlAdd(){
        FadeLavaSound.skaitliukas += 1;
    }
    public void controlRemove(){
        FadeLavaSound.skaitliukas -= 1;
    }
}
