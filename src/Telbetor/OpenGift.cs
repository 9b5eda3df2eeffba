/*
 * Opens a gift on the first click after each enable by showing the gem text's parent, hiding the
 * text and firing the open animation. Every frame, it keeps that text at the gem's screen
 * position.
 */
using UnityEngine;

public class OpenGift : MonoBehaviour
{

    private bool open;
    public GameObject gem;
    public GameObject gemText;

    void OnEnable()
    {
        // Reset on every enable so a reused gift can open again; ResetTrigger clears any open
        // trigger still pending.
        open = false;
        GetComponent<Animator>().ResetTrigger("open");
    }

    // Update is called once per frame
    void Update ()
    {
	    if(Input.GetMouseButtonDown(0) && !open)
        {
            open = true;
            gemText.transform.parent.gameObject.SetActive(true);
            gemText.GetComponent<UnityEngine.UI.Text>().enabled = false;
            GetComponent<Animator>().SetTrigger("open");
        }

        // Runs even before the gift opens, mapping the gem's world position to screen coordinates
        // for the UI text.
        gemText.transform.position = Camera.main.WorldToScreenPoint(gem.transform.position);
    }
}
