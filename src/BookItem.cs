/*
 * A bookshelf entry that, when tapped, makes sure its book's data set files and scene asset bundle
 * are on the device, then loads the scene. Commit resets every sibling entry and, if the version
 * saved in PlayerPrefs differs from versionnumber, fetches the .dat and then the .xml into
 * persistentDataPath/DateSet/; otherwise it goes straight to the bundle. The bundle is taken from
 * AssetBundleManager's cache or downloaded through it, and the scene then loads if it can be
 * streamed, else Failed frees the item. While b is set, Update drains the font fill from the
 * shared AssetBundleManager.www progress.
 */
using UnityEngine;
using System.Collections;
using System.IO;

public class BookItem : MonoBehaviour {
	
	public UITexture texture;
	public UISprite font;
	public string scenename;//书本的名字
	public string sceneurl ;//ab包的名字
	public string versionnumber ;
	public string scene;//场景名字
	public WWW www;
	public WWW xmlwww;
	public WWW datwww;
	public UIButton button;
	public AssetBundle bundle;  
	public bool b;
	public GameObject Rot;
	/// <summary>
	/// Counts Update calls between fill refreshes.
	/// </summary>
	float frames = 0;
	float pro = 1;

	public string fileurl = "http://203.0.113.10:8080/ARManagementSystem/file/";
	// Use this for initialization
	void Start () {

	}

	void  Update(){
		if (b)
		{
			// The fill is refreshed only every sixth frame: frames climbs from 0 to 5, then the
			// refresh runs and resets it to 0.
			if(frames<5)
			{
				frames++;
			}
			else
			{
				if(AssetBundleManager.www != null)
				{
					if(AssetBundleManager.www.progress < 0.95)
					{
						// Progress is halved, so the fill falls from 1 to 0.5 during the download;
						// for example, progress 0.6 gives 0.7. From 0.95 on it jumps to 0.
						font.fillAmount = 1 - AssetBundleManager.www.progress/2;
					}
					else{
						font.fillAmount = 0;
					}
				}
				frames = 0;
			}
		}
	}

	public IEnumerator downloadDataSetXML(){
		Debug.Log (fileurl + scenename + "/" + scenename + ".xml");
		xmlwww = new WWW(fileurl + scenename + "/" + scenename + ".xml");
		yield return xmlwww;
		if (xmlwww.error == null) {
						string path = Application.persistentDataPath + "/DateSet/";
						if (!Directory.Exists (path)) {
								Directory.CreateDirectory (path);
								Debug.Log ("文件夹不存在,创建");
						}
			              
			File.WriteAllBytes (path + scenename + ".xml", xmlwww.bytes);
			// The version is stored only after the .xml is saved, so the next Commit with the same
			// versionnumber skips both data downloads.
			PlayerPrefs.SetInt (scenename, int.Parse (versionnumber));
			bundle = AssetBundleManager.getAssetBundle (fileurl + sceneurl, int.Parse (versionnumber));

			 // A missing bundle means none is cached for this url and version, so it is downloaded
			 // with the button disabled and the fill running.
			 if (!bundle) {
					button.enabled = false;
					b = true;
					StartCoroutine (downloadAssetBundle ());
			} else { 
				if (Application.CanStreamedLevelBeLoaded (scenename)) {

					UIStatePlayer.instance.sPromptBox.Show("请稍后，正在为您跳转！");

					Application.LoadLevel (scenename);
					button.enabled = true;
				} else {
					Failed();
				}
			}
				} else {
			Failed();
				}
	}

	public IEnumerator downloadDataSetDat(){
		datwww = new WWW(fileurl + scenename + "/" + scenename + ".dat");
		yield return datwww;
		if (datwww.error == null) {
			string path = Application.persistentDataPath + "/DateSet/";
			if (!Directory.Exists (path)) {
				Directory.CreateDirectory (path);
				Debug.Log ("文件夹不存在,创建");
			}
			
			File.WriteAllBytes (path + scenename + ".dat", datwww.bytes);
			// The .xml download, which also stores the version, starts only after the .dat is
			// saved; a failed .dat leaves the stored version unchanged.
			StartCoroutine(downloadDataSetXML());
				} else {
			Failed();
				}
	}

	public void Commit()
	{
			// Reads versionNum from the BookShelf reached through the parent's VersionNum; above 8
			// a tap only shows an update prompt.
			if (transform.parent.GetComponent<VersionNum>().bs.GetComponent<BookShelf>().versionNum > 8) {
			UIStatePlayer.instance.sPromptBox.Show("请到应用宝或华为应用商店更新魔眼到新版本");
			return;
		}
		// Stops every shelf entry's downloads while resetting it, so only the tapped one
		// shows a spinner and a disabled button, and an earlier tap cannot open its scene later.
		StopAllCoroutines ();
		for (int i = 0; i < UIStatePlayer.instance.sBookShelfScrollView.grud.transform.childCount; i++) {
			UIStatePlayer.instance.sBookShelfScrollView.grud.transform.GetChild(i).GetComponent<BookItem>().StopAllCoroutines();
			UIStatePlayer.instance.sBookShelfScrollView.grud.transform.GetChild(i).GetComponent<BookItem>().b = false;
			UIStatePlayer.instance.sBookShelfScrollView.grud.transform.GetChild(i).GetComponent<BookItem>().font.fillAmount = 1;
			UIStatePlayer.instance.sBookShelfScrollView.grud.transform.GetChild(i).GetComponent<BookItem>().Rot.SetActive(false);
			UIStatePlayer.instance.sBookShelfScrollView.grud.transform.GetChild(i).GetComponent<BookItem>().button.enabled = true;

		}
		Rot.SetActive(true);


		// GetInt returns 0 for an unknown key, so a book never fetched takes the download path
		// unless versionnumber parses to 0.
		if(PlayerPrefs.GetInt(scenename) != int.Parse(versionnumber))
		{
			pro = 1;
			UIStatePlayer.instance.sPromptBox.Show("请稍后，正在载入...");

			button.enabled = false;
			b = true;
			StartCoroutine(downloadDataSetDat());
		}
		else
		{
			pro = 0.34f;
			bundle = AssetBundleManager.getAssetBundle (fileurl + sceneurl, int.Parse (versionnumber));
			if (!bundle) {
				button.enabled = false;
				b = true;
							UIStatePlayer.instance.sPromptBox.Show("请稍后，正在载入...");
							StartCoroutine (downloadAssetBundle ());
				} 
			else 
			{ 
							if (Application.CanStreamedLevelBeLoaded (scenename)) {

								UIStatePlayer.instance.sPromptBox.Show("请稍后，正在为您跳转！");

								Application.LoadLevel (scenename);
								button.enabled = true;
							} else {
								Failed();
							}
						}
		}
	}
	IEnumerator downloadAssetBundle(){
			// Waits for the manager's download to finish before asking it for the bundle again.
			yield return StartCoroutine(AssetBundleManager.downloadAssetBundle (fileurl + sceneurl, int.Parse (versionnumber)));

			bundle = AssetBundleManager.getAssetBundle (fileurl + sceneurl, int.Parse (versionnumber));
				if (Application.CanStreamedLevelBeLoaded (scenename)) {
				Debug.Log("***********");
				UIStatePlayer.instance.sPromptBox.Show("请稍后，正在为您跳转！");

					Rot.SetActive(false);
					Application.LoadLevel (scenename);
				button.enabled = true;
				} else {
					Failed();
				}
			}

	// Says the book could not be opened and frees the item, so it can be tapped again.
	void Failed()
	{
		UIStatePlayer.instance.sPromptBox.Show("对不起！初始化失败！");
		button.enabled = true;
		Rot.SetActive(false);
		b = false;
	}

	void OnDisable()
	{
		// Unloads the bundle by the same url and version used to fetch it, passing false to
		// Unload.
		AssetBundleManager.Unload(fileurl + sceneurl, int.Parse (versionnumber), false);
	}

}
