// Plain stand-ins for the game's outside services and the device, which can't be had here:
// Prime31's Flurry analytics, Play Games services and Google Play billing (which answers unpaid),
// Heyzap ads and the MyAdsManager ads wrapper, the Facebook.Unity namespace, and Android's Java bridge.
// Each call is remembered in Host.Calls and printed.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using StandIn;

namespace Prime31 {

	public static class FlurryAnalytics {
		public static void setContinueSessionMillis(long milliseconds) { Host.Log("[Flurry] setContinueSessionMillis " + milliseconds); }
		public static void startSession(string apiKey, bool enableCrashReporting) { Host.Log("[Flurry] startSession"); }
		public static void logEvent(string eventName, bool timed = false) { Host.Log("[Flurry] " + eventName); }
		public static void logEvent(string eventName, Dictionary<string, string> parameters, bool timed = false) {
			Host.Log("[Flurry] " + eventName + " {" + string.Join(", ", parameters.Select(p => p.Key + ": " + p.Value)) + "}");
		}
	}

	public static class PlayGameServices {
		static bool signedIn;

		public static void authenticate() { signedIn = true; Host.Log("[PlayGames] signed in"); }
		public static bool isSignedIn() { return signedIn; }
		public static void showAchievements() { Host.Log("[PlayGames] achievements shown"); }
		public static void showLeaderboards() { Host.Log("[PlayGames] leaderboards shown"); }
		public static void unlockAchievement(string achievementId, bool openAchievementsOnCompletion) { Host.Log("[PlayGames] unlock " + achievementId); }
		public static void submitScore(string leaderboardId, long score, string scoreTag) { Host.Log("[PlayGames] score " + score + " to " + leaderboardId); }
	}

	public class GooglePurchase {
		public string productId;
	}

	public class GoogleSkuInfo {
		public string productId;
	}

	// Events as Prime31 raises them; here they come at once, during the call that causes them.
	public static class GoogleIABManager {
		public static event Action billingSupportedEvent;
		public static event Action<string> billingNotSupportedEvent;
		public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
		public static event Action<string> queryInventoryFailedEvent;
		public static event Action<string, string> purchaseCompleteAwaitingVerificationEvent;
		public static event Action<GooglePurchase> purchaseSucceededEvent;
		public static event Action<string, int> purchaseFailedEvent;
		public static event Action<GooglePurchase> consumePurchaseSucceededEvent;
		public static event Action<string> consumePurchaseFailedEvent;

		internal static void BillingSupported() { billingSupportedEvent?.Invoke(); }
		internal static void InventoryQueried(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus) { queryInventorySucceededEvent?.Invoke(purchases, skus); }
		internal static void Consumed(GooglePurchase purchase) { consumePurchaseSucceededEvent?.Invoke(purchase); }
		internal static void ConsumeFailed(string error) { consumePurchaseFailedEvent?.Invoke(error); }
	}

	// Google Play billing, unpaid: nothing is owned unless a test's own call gives it.
	public static class GoogleIAB {
		static List<GooglePurchase> owned = new List<GooglePurchase>();

		public static void GiveOwnedPurchaseForTest(string productId) { owned.Add(new GooglePurchase { productId = productId }); }

		public static void init(string publicKey) {
			Host.Log("[Billing] init: billing supported");
			GoogleIABManager.BillingSupported();
		}

		public static void queryInventory(string[] skus) {
			Host.Log("[Billing] queryInventory " + string.Join(" ", skus));
			List<GooglePurchase> purchases = owned.Where(p => skus.Contains(p.productId)).ToList();
			GoogleIABManager.InventoryQueried(purchases, skus.Select(s => new GoogleSkuInfo { productId = s }).ToList());
		}

		public static void consumeProduct(string productId) {
			GooglePurchase purchase = owned.FirstOrDefault(p => p.productId == productId);
			Host.Log("[Billing] consume " + productId + (purchase == null ? ": not owned" : ""));
			if (purchase == null) {
				GoogleIABManager.ConsumeFailed("item not owned");
				return;
			}
			owned.Remove(purchase);
			GoogleIABManager.Consumed(purchase);
		}
	}
}

namespace Heyzap {

	public static class HeyzapAds {
		public const int FLAG_NO_OPTIONS = 0;
		public static void Start(string publisherId, int options) { Host.Log("[Heyzap] started"); }
	}

	public class HZBannerShowOptions {
		public string Position;
	}

	// A placement's ad: Fetch makes one available; showing it uses it up.
	sealed class Placement {
		public Action<string, string> listener;
		public bool available;

		public void Fetch() {
			available = true;
			listener?.Invoke("available", "");
		}
		public bool Show(string shown) {
			if (!available) {
				listener?.Invoke("failed", "");
				return false;
			}
			available = false;
			Host.Log(shown);
			listener?.Invoke("show", "");
			return true;
		}
	}

	public static class HZInterstitialAd {
		public delegate void AdDisplayListener(string adState, string adTag);
		static Placement ad = new Placement();

		public static void SetDisplayListener(AdDisplayListener l) { ad.listener = l.Invoke; }
		public static bool IsAvailable() { return ad.available; }
		public static void Fetch() { ad.Fetch(); }
		public static void Show() {
			if (ad.Show("[Heyzap] interstitial shown")) ad.listener?.Invoke("hide", "");
		}
	}

	public static class HZIncentivizedAd {
		public delegate void AdDisplayListener(string adState, string adTag);
		static Placement ad = new Placement();

		public static void SetDisplayListener(AdDisplayListener l) { ad.listener = l.Invoke; }
		public static bool IsAvailable() { return ad.available; }
		public static void Fetch() { ad.Fetch(); }
		// Watched to the end unless Host.VideosWatched says not.
		public static void Show() {
			if (!ad.Show("[Heyzap] rewarded video shown" + (Host.VideosWatched ? "" : ", not watched to the end"))) return;
			ad.listener?.Invoke(Host.VideosWatched ? "incentivized_result_complete" : "incentivized_result_incomplete", "");
			ad.listener?.Invoke("hide", "");
		}
	}

	public static class HZBannerAd {
		public delegate void AdDisplayListener(string adState, string adTag);
		static AdDisplayListener listener;
		public static bool shown;

		public static void SetDisplayListener(AdDisplayListener l) { listener = l; }
		public static void ShowWithOptions(HZBannerShowOptions options) {
			shown = true;
			Host.Log("[Heyzap] banner shown at the " + options.Position);
			listener?.Invoke("loaded", "");
		}
		public static void Hide() {
			shown = false;
			Host.Log("[Heyzap] banner hidden");
		}
	}
}

namespace UnityEngine.UI {

	public enum eMyAdsTypes { InterstitialImageVideoAd, REWARDED_VIDEO, Reward }

	// The ads wrapper: interstitials are shown and forgotten; a rewarded video reports to the callback
	// whether it was watched to the end. Its videos are Heyzap's, loaded once Heyzap fetched one.
	public class MyAdsManager {
		public static MyAdsManager Instance = new MyAdsManager();
		Action<eMyAdsTypes, bool> callback;

		public void SetCallback(Action<eMyAdsTypes, bool> callback) { this.callback = callback; }

		public bool IsAdsAvailable(eMyAdsTypes type, string zone) {
			return type == eMyAdsTypes.InterstitialImageVideoAd || Heyzap.HZIncentivizedAd.IsAvailable();
		}

		public void ShowAds() { ShowAds(eMyAdsTypes.InterstitialImageVideoAd, string.Empty); }
		public void ShowAds(eMyAdsTypes type, string zone) {
			if (type == eMyAdsTypes.InterstitialImageVideoAd) {
				Host.Log("[Ads] interstitial shown");
				return;
			}
			Host.Log("[Ads] " + type + " video shown" + (Host.VideosWatched ? "" : ", not watched to the end"));
			callback?.Invoke(type, Host.VideosWatched);
		}

		public void ShowToast(string text) { Host.Log("[Toast] " + text); }
	}
}

namespace Facebook.Unity {

	// Only named by a using in the scripts.
	public static class FB { }
}

namespace UnityEngine {

	// Android's Java bridge: java/util/Locale answers this machine's language and country; every
	// other object and call is remembered, and what startActivity got can be read back.
	public class AndroidJavaObject {
		public static List<AndroidJavaObject> startedActivities = new List<AndroidJavaObject>();
		public readonly string className;
		public readonly object[] args;
		public readonly List<(string method, object[] args)> calls = new List<(string, object[])>();

		public AndroidJavaObject(string className, params object[] args) {
			this.className = className;
			this.args = args;
		}

		/// <summary>
		/// No Java code runs here: the call is only recorded, and for startActivity the first
		/// argument is kept in startedActivities, where Unity's bridge would start the activity on
		/// the device.
		/// </summary>
		public void Call(string methodName, params object[] args) {
			calls.Add((methodName, args));
			if (methodName != "startActivity") return;
			startedActivities.Add((AndroidJavaObject)args[0]);
			Host.Log("[Android] startActivity " + args[0]);
		}

		public T Call<T>(string methodName, params object[] args) {
			calls.Add((methodName, args));
			// Asking for an object gives back this same receiver, with the call recorded on it, so
			// chained calls pile up on one object, whereas Unity wraps whatever object the Java
			// method returns.
			if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)this;
			// Other return types get default(T) unless this is the Locale object; for it,
			// getLanguage gives the culture's two-letter language ("en" under the invariant
			// culture), getCountry gives the region or "" when the culture name has none, and
			// other methods give "".
			if (className != "java.util.Locale") return default(T);
			CultureInfo culture = CultureInfo.CurrentCulture;
			string answer = methodName == "getLanguage" ? (culture.Name == "" ? "en" : culture.TwoLetterISOLanguageName)
				: methodName == "getCountry" && culture.Name.Contains('-') ? new RegionInfo(culture.Name).TwoLetterISORegionName : "";
			return (T)(object)answer;
		}

		public T CallStatic<T>(string methodName, params object[] args) {
			calls.Add((methodName, args));
			// Returns a new recorded object named after the class and method instead of calling
			// Java; getDefault on java/util/Locale is named java.util.Locale so that Call<T>
			// answers for it.
			string name = className == "java/util/Locale" && methodName == "getDefault" ? "java.util.Locale" : className + "." + methodName;
			return (T)(object)new AndroidJavaObject(name, args);
		}

		public T GetStatic<T>(string fieldName) {
			// Unity reads the static field's value; here a string field gives back its own name,
			// and any other type gives a new object named class.field.
			return typeof(T) == typeof(string) ? (T)(object)fieldName : (T)(object)new AndroidJavaObject(className + "." + fieldName);
		}

		public override string ToString() {
			return className + "(" + string.Join(", ", args) + ")" + string.Concat(calls.Select(c => "." + c.method + "(" + string.Join(", ", c.args) + ")"));
		}
	}

	public class AndroidJavaClass : AndroidJavaObject {
		public AndroidJavaClass(string className) : base(className) { }
	}
}
