/*
 * Only holds a reference to the object bs; no behaviour.
 */
using UnityEngine;

public class VersionNum : MonoBehaviour {

    public GameObject bs;

}
