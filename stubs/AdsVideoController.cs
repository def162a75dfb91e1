// Stand-in for the ad service: there is no ad network here, nothing is loaded.
public static class AdsVideoController {
	public static void LoadAdVideoRewardFull() { }
}
