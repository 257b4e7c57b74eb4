using UnityEngine;

//体验说明界面
public class ExperienceDescription : MonoBehaviour
{
}
