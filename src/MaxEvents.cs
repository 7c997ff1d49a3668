using UnityEngine;

/// <summary>
/// Event name constants grouped by analytics service.
/// </summary>
public static class MaxEvents
{
	/// <summary>
	/// Standard event names as string constants. The values are what get sent, so changing one
	/// splits that event's data.
	/// </summary>
	public class AppLovin
	{
		/// <summary>
		/// User logged into an account
		/// </summary>
		public const string UserLoggedIn = "login";

		/// <summary>
		/// User created an account
		/// </summary>
		public const string UserCreatedAccount = "registration";

		/// <summary>
		/// User completed a tutorial
		/// </summary>
		public const string UserCompletedTutorial = "tutorial";

		/// <summary>
		/// User completed a level
		/// </summary>
		public const string UserCompletedLevel = "level";

		/// <summary>
		/// User completed an achievement
		/// </summary>
		public const string UserCompletedAchievement = "achievement";
		
		/// <summary>
		/// User spent virtual currency
		/// </summary>
		public const string UserSpentVirtualCurrency = "vcpurchase";

		/// <summary>
		/// User completed an in-app purchase
		/// </summary>
		public const string UserCompletedInAppPurchase = "iap";

		/// <summary>
		/// User made an invitation
		/// </summary>
		public const string UserSentInvitation = "invite";

		/// <summary>
		/// User shared a link through social media
		/// </summary>
		public const string UserSharedLink = "share";
	}

}
