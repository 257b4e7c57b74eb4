using Vuforia;

namespace Vuforia
{
    /// <summary>
    /// Represents the behaviour of an HideExcessArea GameObject created at runtime.
    /// </summary>
    public class HideExcessAreaBehaviour : HideExcessAreaAbstractBehaviour
    {
    }
}
