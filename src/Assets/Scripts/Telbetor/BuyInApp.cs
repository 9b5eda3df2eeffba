/*
 * Grants 100 gems for watching a rewarded ad, with up to five grants per product id per day.
 * buyInApp restores the counter to 5 when the stored day differs from today, checks it, plays a
 * click sound, logs an analytics event and requests a reward ad, keeping the id in currentId.
 * OnAdsResult then reads that id to decrement the counter, stamp today's day and add the gems.
 */
using UnityEngine;

using UnityEngine.UI;

public class BuyInApp : MonoBehaviour
{

    /// <summary>
    /// Holds the id from the latest buyInApp call. A second call made before the ad result arrives
    /// makes the reward go to the newer id.
    /// </summary>
    private string currentId;

	public void buyInApp(string id)
    {
        currentId = id;
        Debug.Log("###########: " + id + ", " + PlayerPrefs.GetInt("buy_day_" + id, -1) + ", " + System.DateTime.Now.Day);
        // Only the day of the month is stored and compared. For example, a saved 14 against
        // today's 15 gives a fresh count of 5.
        if (PlayerPrefs.GetInt("buy_day_" + id, -1) != System.DateTime.Now.Day)
        {
            PlayerPrefs.SetInt("buy_times_" + id, 5);
        }
        if (PlayerPrefs.GetInt("buy_times_" + id, 5) > 0)
        {
            Sounds.manager.GetComponent<Sounds>().PlayOnce(Sounds.manager.GetComponents<AudioSource>()[0]);

            string eventName2 = "Button pressed";
            System.Collections.Generic.Dictionary<string, string> parameters2 = new System.Collections.Generic.Dictionary<string, string>();
            parameters2.Add("Button", "In-app buy:" + id);
            Prime31.FlurryAnalytics.logEvent(eventName2, parameters2, false);

            MyAdsManager.Instance.SetCallback(OnAdsResult);
            MyAdsManager.Instance.ShowAds(eMyAdsTypes.Reward, "");
        }
        else
        {
            MyAdsManager.Instance.ShowToast("今日免费次数已用完！");
        }
    }

    private void OnAdsResult(eMyAdsTypes adsTypes, bool ret)
    {
        // The callback is shared with other ad types, so any result that is not a reward ad is
        // ignored.
        if (adsTypes != eMyAdsTypes.Reward) {
            return;
        }

        if (ret)
        {
            string id = currentId;
            var nums = PlayerPrefs.GetInt("buy_times_" + id);
            nums--;
            PlayerPrefs.SetInt("buy_times_" + id, nums);
            // Stamping today's day keeps the next buyInApp call from restoring the count to 5.
            PlayerPrefs.SetInt("buy_day_" + id, System.DateTime.Now.Day);

            PlayerPrefs.SetInt("gems", PlayerPrefs.GetInt("gems") + 100);
            PlayerPrefs.Save();
            GemsUpdate.showOldGems = true;
            GameObject.FindGameObjectWithTag("Refs").GetComponent<Refs>().Reward.SetActive(true);
        }
    }
}
