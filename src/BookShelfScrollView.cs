using UnityEngine;

//显示图书
public class BookShelfScrollView : MonoBehaviour
{
	//网格组件
	public UIGrid grud;
	//滚动View组件
	public UIScrollView scrollView;

	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
	//界面控制
	public void Show()
	{
		// Visibility only. The grid contents are managed by BookShelf.
		this.gameObject.SetActive(true);

	}
	public void Hide()
	{
		this.gameObject.SetActive(false);
	}
}
