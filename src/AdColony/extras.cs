/*
 * Declares types only, with no logic: enums and the IAds interface in the AdColony namespace, plus
 * purchase, native-ad and gender types in GoogleMobileAds.Api. Code that implements IAds or
 * ICustomInAppPurchase supplies all behaviour. The enums give each option a fixed integer.
 */
using UnityEngine;
using GoogleMobileAds.Api;

namespace AdColony

{
    public enum PubServicesStatusType
    {
        Unknown = 0,
        Unavailable = 1,
        Connecting = 2,
        Available = 3,
        Invisible = 4,
        Maintenance = 5,
        Disabled = 6,
        Banned = 7
    }
	/// <summary>
	/// Configure takes zone IDs as params, so a call may pass none, one or many. ShowAd and
	/// CancelAd take an ad object, while DestroyAd takes only a string id.
	/// </summary>
	public interface IAds {
		void Configure (string appId, AppOptions options, params string[] zoneIds);
		
		string GetSDKVersion ();
		void RequestInterstitialAd (string zoneId, AdOptions adOptions);
		Zone GetZone (string zoneId);
		
		string GetUserID ();
		void SetAppOptions (AppOptions options);
		AppOptions GetAppOptions ();
		void SendCustomMessage (string type, string content);
		void LogInAppPurchase (string transactionId, string productId, int purchasePriceMicro, string currencyCode);
		void ShowAd (InterstitialAd ad);
		void CancelAd (InterstitialAd ad);
		void DestroyAd (string id);
	}
	
    public enum AdMetadataGenderType
    {
        Unknown = 0,
        Male = 1,
        Female = 2
    }
    public enum AdMetadataMaritalStatusType
    {
        Unknown = 0,
        Single = 1,
        Married = 2
    }
    public enum AdMetadataEducationLevelType
    {
        Unknown = 0,
        GradeSchool = 1,
        SomeHighSchool = 2,
        HighSchool = 3,
        SomeCollege = 4,
        AssociateDegree = 5,
        BachelorDegree = 6,
        GraduateDegree = 7
    }
    public enum AdsIAPEngagementType
    {
        AdColonyIAPEngagementEndCard = 0,
        AdColonyIAPEngagementOverlay = 1
    }
    /// <summary>
    /// Flags enum: the values are powers of two and combine bitwise, so Toast | Modal is 3, and
    /// None (0) means no notification.
    /// </summary>
    [System.FlagsAttribute]
    public enum PubServicesNotificationType
    {
        None = 0,
        Toast = 1,
        Modal = 2
    }
    /// <summary>
    /// Flags enum: Badge | Alert is 5, and Badge | Sound | Alert is 7.
    /// </summary>
    [System.FlagsAttribute]
    public enum PubServicesPushNotificationType
    {
        None = 0,
        Badge = 1,
        Sound = 2,
        Alert = 4
    }

    public enum AdZoneType
    {
        AdColonyZoneTypeInterstitial = 0,
        AdColonyZoneTypeBanner = 1,
        AdColonyZoneTypeNative = 2
    }
    public enum AdOrientationType
    {
        AdColonyOrientationPortrait = 0,
        AdColonyOrientationLandscape = 1,
        AdColonyOrientationAll = 2
    }
}

namespace GoogleMobileAds.Api
{
    public interface ICustomInAppPurchase
    {
        string ProductId
        {
            get;
        }

        void RecordResolution(PurchaseResolutionType resolution);
    }


    // Native ads.
    public enum NativeAdType
    {
        CustomTemplate

        ,
    }

    /// <summary>
    /// Values are implicit from 0, so Failure is 0 and InvalidProduct is 3; inserting a member
    /// shifts every later number.
    /// </summary>
    public enum PurchaseResolutionType
    {
        Failure,
        Success,
        Cancelled,

        InvalidProduct
    }

    public enum Gender
    {
        Unknown,
        Male,
        Female
    }
}
