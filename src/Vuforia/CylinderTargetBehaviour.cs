using UnityEngine;
using Vuforia;

namespace Vuforia
{
    /// <summary>
    /// Represents the behaviour of a CylinderTarget created at runtime.
    /// </summary>
    public class CylinderTargetBehaviour : CylinderTargetAbstractBehaviour
    {
    }
}
