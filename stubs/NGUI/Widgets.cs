// Replacement for the NGUI widgets (an Asset Store package) that the scripts use: their state, with no drawing.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text = "";
}

public class UISprite : MonoBehaviour
{
	public float fillAmount = 1;
}

public class UITexture : MonoBehaviour
{
	public Texture mainTexture;
}

public class UIButton : MonoBehaviour
{
}

public class UIInput : MonoBehaviour
{
	public string value = "";
}

public class UIScrollBar : MonoBehaviour
{
	public float value;
}

// Lays its children out top to bottom in order, one cell apart.
public class UIGrid : MonoBehaviour
{
	public float cellHeight = 210;
	public bool repositionNow;

	public void AddChild(Transform child)
	{
		child.parent = transform;
		Reposition();
	}

	public void Reposition()
	{
		for (int i = 0; i < transform.childCount; i++)
			transform.GetChild(i).localPosition = new Vector3(0, -i * cellHeight, 0);
	}

	void Update()
	{
		if (!repositionNow) return;
		repositionNow = false;
		Reposition();
	}
}

// The scrolled content is this object; ResetPosition moves it back to where it started.
public class UIScrollView : MonoBehaviour
{
	Vector3? start;

	void Awake()
	{
		start = transform.localPosition;
	}

	public void ResetPosition()
	{
		if (start.HasValue) transform.localPosition = start.Value;
	}
}
