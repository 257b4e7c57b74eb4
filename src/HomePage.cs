using UnityEngine;

//首页
public class HomePage : MonoBehaviour
{
	//界面控制
	public void Show()
	{
		this.gameObject.SetActive(true);
	}
}
