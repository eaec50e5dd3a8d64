/*
 * Shared frame-rate limit values for the low, mid and high tiers.
 */
using UnityEngine;

public class Constants {
	public static int limitFrameRateLow = 30;
	public static int limitFrameRateMid = 50;
	public static int limitFrameRateHigh = 60;
}
