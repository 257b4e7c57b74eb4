using UnityEngine;

/// <summary>
/// 绑定在UI根节点上 让UI面向摄像机
/// </summary>
public class LockAt : MonoBehaviour {
    
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // This runs every frame, so the panel keeps turning toward the moving main camera.
        this.transform.LookAt(Camera.main.transform);
	}
}
