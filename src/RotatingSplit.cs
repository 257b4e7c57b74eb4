//拖动旋转
public class RotatingSplit : DragRotation
{
}
