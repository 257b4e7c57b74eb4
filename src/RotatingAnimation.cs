//拖动旋转
public class RotatingAnimation : DragRotation
{
}
