/*
 * Handles Google in-app billing callbacks for four gem packs and a no-ads product. OnEnable and
 * OnDisable attach and detach the same nine handlers on the static GoogleIABManager events, so
 * they fire only while this component is enabled. When billing is supported, it queries inventory
 * for five product ids. The query result stores the SKU info, restores the no-ads flag from owned
 * purchases and consumes every other owned product. A successful purchase either sets the no-ads
 * flag or starts consumption, and gems are added only when a consume succeeds.
 */
using UnityEngine;
using System.Collections.Generic;

using System.Runtime.InteropServices;
using Prime31;

namespace Prime31
{
    public class GoogleIABEventListener : MonoBehaviour
    {
        void OnEnable()
        {
            GoogleIABManager.billingSupportedEvent += billingSupportedEvent;
            GoogleIABManager.billingNotSupportedEvent += billingNotSupportedEvent;
            GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
            GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
            GoogleIABManager.purchaseCompleteAwaitingVerificationEvent += purchaseCompleteAwaitingVerificationEvent;
            GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
            GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
            GoogleIABManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
            GoogleIABManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;
        }


        /// <summary>
        /// Removes the same handlers, so a disabled or destroyed listener stops being invoked by
        /// the static events.
        /// </summary>
        void OnDisable()
        {
            GoogleIABManager.billingSupportedEvent -= billingSupportedEvent;
            GoogleIABManager.billingNotSupportedEvent -= billingNotSupportedEvent;
            GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
            GoogleIABManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;
            GoogleIABManager.purchaseCompleteAwaitingVerificationEvent -= purchaseCompleteAwaitingVerificationEvent;
            GoogleIABManager.purchaseSucceededEvent -= purchaseSucceededEvent;
            GoogleIABManager.purchaseFailedEvent -= purchaseFailedEvent;
            GoogleIABManager.consumePurchaseSucceededEvent -= consumePurchaseSucceededEvent;
            GoogleIABManager.consumePurchaseFailedEvent -= consumePurchaseFailedEvent;
        }

        /// <summary>
        /// Only these five ids are queried, so a new product has to be added to this array to show
        /// up in the inventory result.
        /// </summary>
        void billingSupportedEvent()
        {
            var skus = new string[] { "com.telbetor.drillup.gems1", "com.telbetor.drillup.gems2", "com.telbetor.drillup.gems3", "com.telbetor.drillup.gems4", "com.telbetor.drillup.noads"};
            GoogleIAB.queryInventory(skus);

        }


        /// <summary>
        /// No handling is done here; without this support event, inventory is never queried.
        /// </summary>
        void billingNotSupportedEvent(string error)
        {

        }

        void queryInventorySucceededEvent(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
        {
            // Stores the SKU details for other code, whether or not any purchases came back.
            AdsManager.skus = skus;
            // The owned-purchase scan runs only while the ads flag is 0 or lower; once it holds 1,
            // the restore is skipped.
            if (PlayerPrefs.GetInt("ads") <= 0)
            {
                foreach (var p in purchases)
                {
                    // Owning no-ads sets the flag to 1, saves it and hides the banner; break stops
                    // at the first match.
                    if (p.productId == "com.telbetor.drillup.noads")
                    {
                        PlayerPrefs.SetInt("ads",1);
                        PlayerPrefs.Save();
                        Heyzap.HZBannerAd.Hide();
                        break;
                    }
                }
            }
            // Every owned product other than no-ads is consumed here, so gem purchases left
            // unconsumed from an earlier session are delivered through the consume-success
            // handler.
            foreach (var p in purchases)
            {
                if (p.productId != "com.telbetor.drillup.noads")
                {
                    GoogleIAB.consumeProduct(p.productId);

                }
            }
        }


        void queryInventoryFailedEvent(string error)
        {

        }


        void purchaseCompleteAwaitingVerificationEvent(string purchaseData, string signature)
        {

        }

        void purchaseSucceededEvent(GooglePurchase purchase)
        {
            Dictionary<string, string> parameters = new Dictionary<string, string>();
            // No-ads is never consumed, so it stays owned and the inventory query can restore it.
            // Every other product goes to consumeProduct, and its gems are granted only when that
            // consume succeeds.
            if (purchase.productId == "com.telbetor.drillup.noads")
            {
                PlayerPrefs.SetInt("ads",1);
                PlayerPrefs.Save();
                Heyzap.HZBannerAd.Hide();
                parameters.Add("In-app","No ads");
                FlurryAnalytics.logEvent("In-app successful", parameters, false);
            } else
                GoogleIAB.consumeProduct(purchase.productId);

        }


        void purchaseFailedEvent(string error, int response)
        {

        }


        /// <summary>
        /// Maps each gem pack to its amount: gems1 gives 100, gems2 gives 220, gems3 gives 500 and
        /// gems4 gives 1200. Each branch adds to the saved total, saves, sets
        /// GemsUpdate.showOldGems, shows the Reward object and logs an analytics event. An id that
        /// matches none of them adds nothing.
        /// </summary>
        void consumePurchaseSucceededEvent(GooglePurchase purchase)
        {
            Dictionary<string, string> parameters = new Dictionary<string, string>();
            if (purchase.productId == "com.telbetor.drillup.gems1")
            {
                // For example, with 40 gems stored, a gems1 consume stores 140.
                PlayerPrefs.SetInt("gems", PlayerPrefs.GetInt("gems") + 100);
                PlayerPrefs.Save();
                GemsUpdate.showOldGems = true;
                // Needs an active object tagged Refs in the scene; otherwise FindGameObjectWithTag
                // returns null and the GetComponent call throws.
                GameObject.FindGameObjectWithTag("Refs").GetComponent<Refs>().Reward.SetActive(true);
                parameters.Add("In-app", "100 gems");
                FlurryAnalytics.logEvent("In-app successful", parameters, false);
            } else if (purchase.productId == "com.telbetor.drillup.gems2")
            {
                PlayerPrefs.SetInt("gems", PlayerPrefs.GetInt("gems") + 220);
                PlayerPrefs.Save();
                GemsUpdate.showOldGems = true;
                GameObject.FindGameObjectWithTag("Refs").GetComponent<Refs>().Reward.SetActive(true);
                parameters.Add("In-app", "220 gems");
                FlurryAnalytics.logEvent("In-app successful", parameters, false);
            } else if (purchase.productId == "com.telbetor.drillup.gems3")
            {
                PlayerPrefs.SetInt("gems", PlayerPrefs.GetInt("gems") + 500);
                PlayerPrefs.Save();
                GemsUpdate.showOldGems = true;
                GameObject.FindGameObjectWithTag("Refs").GetComponent<Refs>().Reward.SetActive(true);
                parameters.Add("In-app", "500 gems");
                FlurryAnalytics.logEvent("In-app successful", parameters, false);
            } else if (purchase.productId == "com.telbetor.drillup.gems4")
            {
                PlayerPrefs.SetInt("gems", PlayerPrefs.GetInt("gems") + 1200);
                PlayerPrefs.Save();
                GemsUpdate.showOldGems = true;
                GameObject.FindGameObjectWithTag("Refs").GetComponent<Refs>().Reward.SetActive(true);
                parameters.Add("In-app", "1200 gems");
                FlurryAnalytics.logEvent("In-app successful", parameters, false);
            }
        }


        void consumePurchaseFailedEvent(string error)
        {

        }
    }
}
