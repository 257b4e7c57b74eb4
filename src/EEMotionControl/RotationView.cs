using UnityEngine;

namespace EEMotionControl
{
	//旋转视图
	public class RotationView : MonoBehaviour
	{
	}
}
