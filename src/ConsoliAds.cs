/*
 * Declares enums for ad networks, banner sizes, analytics choices, queue order, water quality and
 * item effects. Unlisted values count up from the previous one, so Flurry is 17.
 */
using UnityEngine;

public enum AdNetworkTypeBanner
{
	ADMOBBANNER = 28
}

public enum NativeAds
{
	ADMOBNATIVEAD = 27
}

public enum CAAnalytics
{
	FireBaseAnalytics = 1,
	GoogleAnalytics,
	FlurryAnalytics
}
public enum AdNetworkQueueType
{
	RoundRobin = 1,
	Priority
}

public enum Analytics
{
	NoAnalytics,
	Google = 16,
	Flurry
}
/// <summary>
/// Listed from high to low, but the values rise with quality: Low is 0 and High is 2.
/// </summary>
public enum WaterQuality {
	High = 2, 
	Medium = 1, 
	Low = 0 
}
public enum ItemEffect
{
	Pulsing,
	Fade,
	None
}
public enum AdmobBannerSize
{
	Banner = 1,
	MediumRectangle,
	IABBanner,
	Leaderboard,
	SmartBanner
}
