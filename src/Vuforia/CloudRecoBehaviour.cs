using UnityEngine;
using Vuforia;

namespace Vuforia
{
    /// <summary>
    /// Represents the behaviour of a Cloud Reco Behaviour created at runtime.
    /// </summary>
    public class CloudRecoBehaviour : CloudRecoAbstractBehaviour
    {
    }
}
