using UnityEngine;

/// <summary>
/// 切换模型面板脚本
/// 1.动画
/// 2.模型置换
/// </summary>
public class TestPanel : MonoBehaviour {
    public GameObject game;
    public GameObject game1;
    public GameObject game2;
    public GameObject game3;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// 切换分割模型
    /// </summary>
    public void Click_1()
    {
        // Exactly one of the four objects stays active, and it is activated before CrossFade is
        // called.
        game.SetActive(false);
        game1.SetActive(true);
        game2.SetActive(false);
        game3.SetActive(false);
        // This blends into start1 over 0.5 seconds; game1 must carry an Animation component, or
        // GetComponent returns null and the call throws.
        game1.GetComponent<Animation>().CrossFade("start1", 0.5f);
    }
    /// <summary>
    /// 分割模型1
    /// </summary>
    public void Click_2()
    {
        game.SetActive(false);
        game1.SetActive(false);
        game2.SetActive(true);
        game3.SetActive(false);
        game2.GetComponent<Animation>().CrossFade("start2", 0.5f);
    }
    /// <summary>
    /// 分割模型2
    /// </summary>
    public void Click_3()
    {
        game.SetActive(false);
        game1.SetActive(false);
        game2.SetActive(false);
        game3.SetActive(true);
        game3.GetComponent<Animation>().CrossFade("start3", 0.5f);
    }
}
