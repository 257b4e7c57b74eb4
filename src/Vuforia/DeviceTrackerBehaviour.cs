/*
 * Concrete subclass of DeviceTrackerAbstractBehaviour adding nothing of its own.
 */
using Vuforia;

namespace Vuforia
{
    public class DeviceTrackerBehaviour : DeviceTrackerAbstractBehaviour
    {
    }
}
