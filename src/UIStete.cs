/*
 * Publishes itself through the static instance in Awake and caches its transform. It lazily finds
 * and caches the RotationView component on the direct child named "RotationView".
 */
using UnityEngine;
using EEMotionControl;
public class UIStete : MonoBehaviour
{
    private Transform mytrans;
    public Transform cachetrans
    {
        get
        {
            if (mytrans == null)
            {
                mytrans = transform;
            }
            return mytrans;
        }
    }

    public static UIStete instance = null;
    private RotationView rotationView;
    public RotationView sRotationView
    {
        get
        {
            if (rotationView == null)
            {
                // The search happens only while the field is null, so later calls reuse the same
                // component.
                rotationView = cachetrans.FindChild("RotationView").GetComponent<RotationView>();
            }
            return rotationView;
        }
    }


    void Awake()
    {
        instance = this;
    }
    // Use this for initialization
    void Start()
    {
    }
    // Update is called once per frame
    void Update()
    {

    }
}
