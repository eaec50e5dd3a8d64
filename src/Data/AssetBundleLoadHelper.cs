// The game's asset bundle address helper: the bundle url is a plain url whose last path
// segment is the bundle name, which the engine stand-in's WWW.LoadFromCacheOrDownload opens from
// AssetBundles/<name>/. The version travels as a query, as a cache-busting version would.
public static class AssetBundleLoadHelper
{
	public const string BaseUrl = "bundle:///";

	public static string GetFullPath2(string name, int version)
	{
		return BaseUrl + name + "?v=" + version;
	}
}
