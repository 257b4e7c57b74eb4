using UnityEngine;
using Vuforia;

namespace Vuforia
{
    /// <summary>
    /// Represents the behaviour of a Background Plane created at runtime.
    /// </summary>
    public class BackgroundPlaneBehaviour : BackgroundPlaneAbstractBehaviour
    {
    }
}
