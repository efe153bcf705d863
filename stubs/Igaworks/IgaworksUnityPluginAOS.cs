// Stand-in for the Igaworks SDK for Android (analytics and coupons), not its code.
using System;
using System.IO;
using System.Linq;
using UnityEngine;

namespace IgaworksUnityAOS
{
	public class IgaworksUnityPluginAOS
	{
		public delegate void SendCouponSucceed(string msg, int itemKey, string itemName, long quantity);
		public delegate void SendCouponFailed(string msg);
		public static SendCouponSucceed OnSendCouponSucceed;
		public static SendCouponFailed OnSendCouponFailed;

		public enum CohortVariable { COHORT_1, COHORT_2, COHORT_3 }

		static void Log(string line) { Debug.Log("Igaworks: " + line); }

		/// <summary>
		/// In this stub, every call except checkCoupon only logs. The real plugin passes these
		/// calls on to the Igaworks Android library.
		/// </summary>
		public static void InitPlugin() { Log("InitPlugin"); }

		public static class Common
		{
			public static void startApplication() { Log("startApplication"); }
			public static void startSession() { Log("startSession"); }
			public static void endSession() { Log("endSession"); }
			public static void setUserId(string uid) { Log("setUserId " + uid); }
			public static void setReferralUrlForFacebook(string url) { Log("setReferralUrlForFacebook " + url); }
		}

		public static class Adbrix
		{
			public static class Currency
			{
				public const string KR_KRW = "KRW";
			}

			public static void firstTimeExperience(string name) { Log("firstTimeExperience " + name); }
			public static void retention(string name) { Log("retention " + name); }
			public static void setCustomCohort(CohortVariable cohort, string name) { Log("setCustomCohort " + cohort + " " + name); }

			public static void purchase(string orderID, string productID, string productName, double price, int quantity, string currency, string category)
			{
				Log(string.Format("purchase {0} {1} {2} {3} x{4} {5} {6}", orderID, productID, productName, price, quantity, currency, category));
			}
		}

		public static class Promotion
		{
			public static void showAD(string key) { Log("showAD " + key); }
		}

		// The coupon server: Igaworks/Coupons.csv (number,itemKey,itemName,quantity); used numbers are kept in PlayerPrefs.
		public static class Coupon
		{
			public static void showCouponDialog(bool useDefault) { Log("showCouponDialog"); }

			public static void checkCoupon(string number)
			{
				number = (number ?? "").Trim().ToUpperInvariant();
				Log("checkCoupon " + number);
				string path = Path.Combine(AppContext.BaseDirectory, "Igaworks", "Coupons.csv");
				string[] row = File.Exists(path) ? File.ReadAllLines(path).Skip(1).Select(l => l.Split(',')).FirstOrDefault(f => 4 == f.Length && f[0].ToUpperInvariant() == number) : null;
				string usedKey = "IgawCoupon." + number;
				string error = Application.internetReachability == NetworkReachability.NotReachable ? "COUPON_NETWORK_ERROR"
					: null == row ? "COUPON_NO_EXIST" : 1 == PlayerPrefs.GetInt(usedKey, 0) ? "COUPON_ALREADY_USED" : null;
				if (null != error)
				{
					OnSendCouponFailed?.Invoke(error);
					return;
				}
				PlayerPrefs.SetInt(usedKey, 1);
				OnSendCouponSucceed?.Invoke("SUCCESS", int.Parse(row[1]), row[2], long.Parse(row[3]));
			}
		}
	}
}
