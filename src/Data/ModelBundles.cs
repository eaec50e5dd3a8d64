// The game's plane model bundle map: the plane models are split over
// ResourceManager.PlayerModelBundleNum bundles ("PlayerModels00".."), ModelsPerBundle planes each.
public static class ModelBundles
{
	public const int ModelsPerBundle = 10;

	public static int GetBundleIdx(int planeIdx)
	{
		int idx = planeIdx / ModelsPerBundle;
		if (idx >= ResourceManager.PlayerModelBundleNum)
			idx = ResourceManager.PlayerModelBundleNum - 1;
		return idx < 0 ? 0 : idx;
	}
}
