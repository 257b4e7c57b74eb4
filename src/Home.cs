using UnityEngine;
using Vuforia;

/// <summary>
/// Home button of a book's AR scene: back to the bookshelf scene, which opens the shelf and refreshes it.
/// </summary>
public class Home : MonoBehaviour
{
	//识图事件，识图成功时由DefaultTrackableEventHandler设置
	public DefaultTrackableEventHandler defaultTrackableEventHandler;

	//返回书架
	public void Click_Home()
	{
		// Later losses reach OnTrackingLost only through this direct call.
		if (defaultTrackableEventHandler != null) {
			defaultTrackableEventHandler.OnTrackingLost ();
		}
		//返回后打开书架并刷新
		PlayerPrefs.SetInt ("flag", 1);
		Application.LoadLevel (0);
	}
}
