using UnityEngine;

/// <summary>
/// 拖动旋转：AllowRotation打开时，单指拖动旋转物体
/// </summary>
public class DragRotation : MonoBehaviour
{
	public bool AllowRotation;
	//旋转界面
	public GameObject UI;

	void Update()
	{
		if (!AllowRotation || Input.touchCount != 1)
			return;
		Vector2 deltaPos = Input.GetTouch(0).deltaPosition;
		transform.Rotate(Vector3.down * deltaPos.x);
		transform.Rotate(Vector3.right * deltaPos.y);
	}
}
