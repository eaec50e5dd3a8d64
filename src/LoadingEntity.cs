using UnityEngine;


/// <summary>
/// Describes one item to load: a whole bundle, a named asset inside a bundle, or a level, with a
/// weight.
/// </summary>
public class LoadingEntity
{
	public LoadingType loadingType;
	
	public string bundleName;
	
	public string name;
	
	public float weight;
	
	public System.Type assetType;
	
	public LoadingEntity(LoadingType loadingType, string bundleName, string name, float weight, System.Type assetType)
	{
		this.loadingType = loadingType;
		this.bundleName = bundleName;
		this.name = name;
		this.weight = weight;
		this.assetType = assetType;
	}
	
	/// <summary>
	/// Bundles the loading entity.
	/// </summary>
	/// <param name='bundleName'>
	/// Bundle name.
	/// </param>
	/// <param name='weight'>
	/// Weight.
	/// </param>
	public static LoadingEntity BundleLoadingEntity(string bundleName, float weight)
	{
		// A bundle download carries no asset name; the type is AssetBundle.
		return new LoadingEntity(LoadingType.BundleDownload, bundleName, string.Empty, weight, typeof(AssetBundle));
	}
	
	/// <summary>
	/// Assets the loading entity.
	/// </summary>
	/// <param name='bundleName'>
	/// Bundle name.
	/// </param>
	/// <param name='assetName'>
	/// Asset name.
	/// </param>
	/// <param name='weight'>
	/// Weight.
	/// </param>
	/// <param name='assetType'>
	/// Asset type.
	/// </param>
	public static LoadingEntity AssetLoadingEntity(string bundleName, string assetName, float weight, System.Type assetType)
	{
		return new LoadingEntity(LoadingType.AssetFromBundle, bundleName, assetName, weight, assetType);
	}
	
	/// <summary>
	/// Levels the loading entity.
	/// </summary>
	/// <param name='name'>
	/// Name.
	/// </param>
	/// <param name='weight'>
	/// Weight.
	/// </param>
	public static LoadingEntity LevelLoadingEntity(string name, float weight)
	{
		// A level load has no bundle and no asset type, so the type is void.
		return new LoadingEntity(LoadingType.LoadLevel, string.Empty, name, weight, typeof(void));
	}
}
