using UnityEngine;

public class TestWWW : MonoBehaviour {


	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void openUrl()
    {
        // This passes a fixed address to the platform to open.
        Application.OpenURL("https://www.baidu.com/");
    }
}
