using UnityEngine;

public class dropHero : MonoBehaviour
{
    public void drop()
    {
        SpawnExplosion.valid = 1;
        HitTrigger.hit = false;
        GameObject P2 = GameObject.FindGameObjectWithTag("P1");
        P2.transform.parent = null;
        P2.transform.localPosition = new Vector3(0, P2.transform.localPosition.y, P2.transform.localPosition.z);
        P2.transform.localRotation = Quaternion.identity;
        int selectedOrangas = PlayerPrefs.GetInt("selected");
        P2.transform.GetChild(0).GetChild(selectedOrangas).GetChild(0).GetComponent<SpriteRenderer>().sortingOrder = +24;
        P2.transform.GetChild(0).GetChild(selectedOrangas).GetChild(1).GetChild(0).GetComponent<SpriteRenderer>().sortingOrder = +25;
        if (P2.transform.GetChild(0).GetChild(selectedOrangas).GetChild(1).childCount > 1)
        {
            P2.transform.GetChild(0).GetChild(selectedOrangas).GetChild(1).GetChild(1).GetComponent<SpriteRenderer>().sortingOrder = +23;
            P2.transform.GetChild(0).GetChild(selectedOrangas).GetChild(1).GetChild(2).GetComponent<SpriteRenderer>().sortingOrder = +23;
        }
        Camera.main.transform.GetComponent<CameraMovement>().enabled = true;
        Camera.main.transform.GetChild(1).GetComponent<OffsetChange>().enabled = true;
        P2.GetComponent<PlayerControl>().enabled = true;
        P2.GetComponentInChildren<HitTrigger>().enabled = true;
    }
}
