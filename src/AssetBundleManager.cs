using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Keeps the downloaded AssetBundles, one per url and version, so a book's bundle is loaded once.
/// </summary>
public static class AssetBundleManager
{
	//已加载的ab包
	private static Dictionary<string, AssetBundle> bundles = new Dictionary<string, AssetBundle>();
	//正在下载的ab包
	public static WWW www;

	private static string Key(string url, int version)
	{
		return url + "@" + version;
	}

	//获取已加载的ab包，没有时返回null
	public static AssetBundle getAssetBundle(string url, int version)
	{
		AssetBundle bundle;
		bundles.TryGetValue(Key(url, version), out bundle);
		return bundle;
	}

	//下载ab包
	public static IEnumerator downloadAssetBundle(string url, int version)
	{
		if (getAssetBundle(url, version) != null) {
			yield break;
		}
		www = new WWW(url);
		yield return www;
		if (www.error == null) {
			bundles[Key(url, version)] = www.assetBundle;
		} else {
			Debug.LogError(www.error);
		}
		www = null;
	}

	//卸载ab包
	public static void Unload(string url, int version, bool allObjects)
	{
		AssetBundle bundle = getAssetBundle(url, version);
		if (bundle != null) {
			bundle.Unload(allObjects);
			bundles.Remove(Key(url, version));
		}
	}
}
