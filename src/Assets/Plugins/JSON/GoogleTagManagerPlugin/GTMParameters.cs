/*
 * Exposes remote configuration values as typed static properties. Each property reads one fixed
 * key from the GoogleTagManagerPlugin singleton on every access; nothing is cached, so a read
 * returns whatever the plugin holds at that moment. The keys are grouped as built-ins, ad and
 * offer timings, micro analytics settings, the cross-promo URL and experiment strings. Every call
 * passes false as its second argument.
 */
using UnityEngine;

public class GTMParameters : MonoBehaviour {

	#region BULIT IN
	public static string ExperimentKey {
		get {
			// "expKey" and "Container Version" are the two entries GTMLoaderJSON appends in the
			// editor.
			return Singleton<GoogleTagManagerPlugin>.Instance.GetString("expKey", false);
		}
	}

	public static int ContainerVersion {
		get {
			return Singleton<GoogleTagManagerPlugin>.Instance.GetInt("Container Version", false);
		}
	}
	#endregion

	#region ADS
	/// <summary>
	/// The key strings must match the container variable names exactly; a property's name alone
	/// chooses nothing.
	/// </summary>
	public static int AdsFreeTimeAfterAppInstalled {
		get {
			return Singleton<GoogleTagManagerPlugin>.Instance.GetInt("AdsFreeTimeAfterAppInstalled", false);
		}
	}

	public static int AdsFreeTimeAfterAppStarted {
		get {
			return Singleton<GoogleTagManagerPlugin>.Instance.GetInt("AdsFreeTimeAfterAppStarted", false);
		}
	}

	public static int AdsFreeTimeAfterLastInterstitialShowed {
		get {
			return Singleton<GoogleTagManagerPlugin>.Instance.GetInt("AdsFreeTimeAfterLastInterstitialShowed", false);
		}
	}

	/// <summary>
	/// This is the only value read through GetBool.
	/// </summary>
	public static bool EnableCrossPromoAds {
		get {
			return Singleton<GoogleTagManagerPlugin>.Instance.GetBool("EnableCrossPromoAds", false);
		}
	}

	public static int OfferFreeTimeAfterGameInstalled {
		get {
			return Singleton<GoogleTagManagerPlugin>.Instance.GetInt("OfferFreeTimeAfterGameInstalled", false);
		}
	}

	public static int OfferFreeTimeBetweenOffers {
		get {
			return Singleton<GoogleTagManagerPlugin>.Instance.GetInt("OfferFreeTimeBetweenOffers", false);
		}
	}

	public static int OfferFreeTimeAfterGameStarted {
		get {
			return Singleton<GoogleTagManagerPlugin>.Instance.GetInt("OfferFreeTimeAfterGameStarted", false);
		}
	}
	#endregion

	//# MICRO ANALYTICS ----------------------------------------------
	public static int MicroAnalyticsSendTimeSpan {
		get {
			// The property names differ from the keys here: this group reads keys with the "MA_"
			// prefix, so renaming a property does not change the key it reads.
			return Singleton<GoogleTagManagerPlugin>.Instance.GetInt("MA_SendTimeSpan", false);
		}
	}

	public static int MicroAnalyticsSendEventsThreshold {
		get {
			return Singleton<GoogleTagManagerPlugin>.Instance.GetInt("MA_SendEventsThreshold", false);
		}
	}

	public static int MicroAnalyticsMaxEventsInPack {
		get {
			return Singleton<GoogleTagManagerPlugin>.Instance.GetInt("MA_MaxEventsInPack", false);
		}
	}

	public static int MicroAnalyticsMaxEventsInQueueBeforeDrop {
		get {
			return Singleton<GoogleTagManagerPlugin>.Instance.GetInt("MA_MaxEventsInQueueBeforeDrop", false);
		}
	}

	/// <summary>
	/// The URLs and the experiment values below are read as raw strings, with no parsing here.
	/// </summary>
	public static string MicroAnalyticsURL {
		get {
			return Singleton<GoogleTagManagerPlugin>.Instance.GetString("MA_URL", false);
		}
	}

	//# CROSS PROMO
	public static string CrossPromoURL {
		get {
			return Singleton<GoogleTagManagerPlugin>.Instance.GetString("CrossPromoURL", false); 
		}
	}

	// ## EXPERIMENTS
	public static string ExperimentQuests {
		get { 
			return Singleton<GoogleTagManagerPlugin>.Instance.GetString("ExperimentQuests", false);
		}
	}

	public static string ExperimentEconomy {
		get { 
			return Singleton<GoogleTagManagerPlugin>.Instance.GetString("ExperimentEconomy", false);
		}
	}

	public static string ExperimentInApps {
		get { 
			return Singleton<GoogleTagManagerPlugin>.Instance.GetString("ExperimentInApps", false);
		}
	}

	public static string ComboExperiment {
		get {
			return Singleton<GoogleTagManagerPlugin>.Instance.GetString("ComboExperiment", false);
		}
	}
}
