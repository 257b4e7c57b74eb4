using UnityEngine;
using Vuforia;

namespace Vuforia
{
    /// <summary>
    /// Represents the behaviour of an ImageTarget instance created at runtime.
    /// </summary>
    public class ImageTargetBehaviour : ImageTargetAbstractBehaviour
    {
    }
}
