/*
 * Forwards a rewarded-video request and its reward callback to the ad network.
 */
using System;

public static class ADs
{
	public static void ShowRewardedVideo(Action<bool> onRewarded) { AdNetwork.ShowRewarded(onRewarded); }
}
