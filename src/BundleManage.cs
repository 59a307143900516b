using System.Collections;
using UnityEngine;

public static class BundleManage
{
	/// <summary>
	/// Android path into the assets folder of the APK.
	/// </summary>
	public static readonly string PathURL = "jar:file://" + Application.dataPath + "!/assets/";

	public static GameObject LoadBundle(string strName)
	{
		string uri = PathURL + strName + ".assetbundle";
		// Cached under version 1; an updated bundle needs a higher number to replace the cached
		// copy.
		WWW bundle = WWW.LoadFromCacheOrDownload(uri, 1);
		// The load runs off the main thread; this call returns the loaded object, so it waits here.
		while (!bundle.isDone) { }
		GameObject obj = (GameObject)bundle.assetBundle.Load(strName);
		// Unloading with false frees the bundle but keeps the loaded object, so the same bundle can
		// be loaded again.
		bundle.assetBundle.Unload(false);
		bundle.Dispose();
		return obj;
	}
    /// <summary>
    /// 使用协程
    /// </summary>
    /// <param name="path">Path.</param>
    /// <returns>The main game object.</returns>
	public static IEnumerator LoadMainGameObject(string path){
		//加载、实例化出本工程第一个界面的预制
		WWW bundle=new WWW(path);
		yield return bundle;
		// Unloading with false below frees the bundle but keeps this instance and its assets.
		yield return Object.Instantiate(bundle.assetBundle.mainAsset);
		//释放资源
		bundle.assetBundle.Unload(false);
		bundle.Dispose();
	}
	
	public static void Clear()
	{
		
	}
}
