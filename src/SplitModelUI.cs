/*
 * Switches which model is visible. btnClick hides every entry in games, calling Fuwei on each
 * ShengjiGongneng and hiding its UI, then shows the passed object together with its own UI.
 */
using UnityEngine;

/// <summary>
/// UI切换模型
/// </summary>
public class SplitModelUI : MonoBehaviour {
    public GameObject[] games;

	// Use this for initialization
	void Start () {
	
	}
	
    /// <summary>
    /// 按钮 控制模型的显示与隐藏
    /// </summary>
    /// <param name="game"></param>
    public void btnClick(GameObject game)
    {
        for (int i = 0; i < games.Length; i++)
        {
            ShengjiGongneng sgn = games[i].GetComponent<ShengjiGongneng>();
            if (sgn != null)
            {
                sgn.Fuwei();
                GameObject UI = sgn.UI;
                if (UI != null)
                {
                    UI.SetActive(false);
                }
            }
            games[i].SetActive(false);
        }
        // The passed object is activated after the loop, so it ends up visible even if it is also
        // in games, and it need not be listed there at all.
        game.SetActive(true);
        ShengjiGongneng sg = game.GetComponent<ShengjiGongneng>();
        if (sg != null)
        {
            sg.Fuwei();
            GameObject UI = sg.UI;
            if (UI != null)
            {
                UI.SetActive(true);
            }
            sg.Fuwei();
        }
    }
}
