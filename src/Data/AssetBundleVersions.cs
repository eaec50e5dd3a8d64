// The game's table of asset bundle versions, filled from the server's version reply
// (MSGSM_Version AssetBundleData) before the bundles are downloaded.
using System.Collections.Generic;

public static class AssetBundleVersions
{
	static Dictionary<string, int> versions = new Dictionary<string, int>();

	public static void Clear()
	{
		versions.Clear();
	}

	public static void Add(MSGSM_Version._AssetBundleData data)
	{
		versions[data.szName] = data.nVersion;
	}

	//! 모르는 번들은 0
	public static int GetVersion(string name)
	{
		int version;
		return versions.TryGetValue(name, out version) ? version : 0;
	}
}
