using UnityEngine;

//提示框
public class PromptBox : MonoBehaviour
{
	//提示文字
	public UILabel label;

	public void Show(string message)
	{
		this.gameObject.SetActive(true);
		label.text = message;
	}
}
