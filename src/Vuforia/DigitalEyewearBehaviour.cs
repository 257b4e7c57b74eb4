using UnityEngine;
using Vuforia;

namespace Vuforia
{
    /// <summary>
    /// Represents the behaviour of a Digital Eyewear object created at runtime.
    /// </summary>
    public class DigitalEyewearBehaviour : DigitalEyewearAbstractBehaviour
    {
        private static DigitalEyewearBehaviour mDigitalEyewearBehaviour = null;

        /// <summary>
        /// Singleton. Only one active instance is supported
        /// </summary>
        public static DigitalEyewearBehaviour Instance
        {
            get
            {
                // Unity's bool conversion is false for destroyed objects too, so a destroyed
                // cached instance triggers a fresh scene search; the result is null if none
                // exists.
                if (!mDigitalEyewearBehaviour)
                {
                    mDigitalEyewearBehaviour = FindObjectOfType(typeof(DigitalEyewearBehaviour)) as DigitalEyewearBehaviour;
                }

                return mDigitalEyewearBehaviour;
            }
        }
    }
}
