//拖动旋转
public class RotatingAnimationSplit : DragRotation
{
}
