/*
 * Handles Vuforia tracking events for the target on the same object. When the target is found, it
 * enables rendering and colliders, shows only the first ShengjiGongneng model, and turns on
 * rotation components with their UI. It then detaches the target's first child into the static
 * trans and records itself on home. When the target is lost, it reattaches trans and reverses
 * those steps. Because trans is static and shared by every handler, a found event is ignored while
 * any handler's model is detached.
 */
using UnityEngine;


namespace Vuforia
{
    /// <summary>
    /// A custom handler that implements the ITrackableEventHandler interface.
    /// </summary>
    public class DefaultTrackableEventHandler : MonoBehaviour,
                                                ITrackableEventHandler
    {

        private TrackableBehaviour mTrackableBehaviour;

        public Home home;
        /// <summary>
        /// Starts true and is set false at the end of OnTrackingLost, so only the first
        /// non-tracking status calls OnTrackingLost from here; nothing in this class sets it back
        /// to true.
        /// </summary>
        private bool blost=true;
        /// <summary>
        /// 识图到的模型是场景里真实存在的 方便后面工程使用模型
        /// </summary>
        [HideInInspector]
		public static Transform trans;

        #region UNITY_MONOBEHAVIOUR_METHODS

        void Start()
        {
            mTrackableBehaviour = GetComponent<TrackableBehaviour>();
            // Without a TrackableBehaviour on this object, the handler never registers and
            // receives no events.
            if (mTrackableBehaviour)
            {
                mTrackableBehaviour.RegisterTrackableEventHandler(this);
            }
        }

        void Update()
        {

        }
        #endregion // UNITY_MONOBEHAVIOUR_METHODS



        #region PUBLIC_METHODS

        /// <summary>
        /// 识图事件
        /// </summary>
        /// <param name="previousStatus"></param>
        /// <param name="newStatus"></param>
        public void OnTrackableStateChanged(
                                        TrackableBehaviour.Status previousStatus,
                                        TrackableBehaviour.Status newStatus)
        {
            // Detected, tracked and extended-tracked all count as found; any other status takes
            // the lost branch.
            if (newStatus == TrackableBehaviour.Status.DETECTED ||
                newStatus == TrackableBehaviour.Status.TRACKED ||
                newStatus == TrackableBehaviour.Status.EXTENDED_TRACKED)
            {
				// Any handler's detached model blocks this, so two targets cannot hold the model
				// at once.
				if (trans == null) {
					OnTrackingFound();
				}              
            }
            else if (blost)
            {
                OnTrackingLost();
            }
        }
        #endregion // PUBLIC_METHODS



        #region PRIVATE_METHODS


        private void OnTrackingFound()
        {
            // Passing true includes inactive children, so disabled parts are enabled as well.
            Renderer[] rendererComponents = GetComponentsInChildren<Renderer>(true);
            Collider[] colliderComponents = GetComponentsInChildren<Collider>(true);

            // Enable rendering:
            foreach (Renderer component in rendererComponents)
            {
                component.enabled = true;
            }

            // Enable colliders:
            foreach (Collider component in colliderComponents)
            {
                component.enabled = true;
            }

            Debug.Log("Trackable " + mTrackableBehaviour.TrackableName + " found");


            if (transform.childCount > 0)
            {
                // Applies only when the first child of the container carries ShengjiGongneng. For
                // example, with children A, B and C that all carry it, all three and their UIs are
                // hidden, then A and its UI are shown and Fuwei is called on A. Children without
                // the component keep their state.
                if (transform.GetChild(0).childCount > 0 && transform.GetChild(0).GetChild(0).GetComponent<ShengjiGongneng>() != null)
                {
                    for (int i = 0; i < transform.GetChild(0).childCount; i++)
                    {
                        ShengjiGongneng sg = transform.GetChild(0).GetChild(i).GetComponent<ShengjiGongneng>();
                        if (sg != null)
                        {
                            transform.GetChild(0).GetChild(i).gameObject.SetActive(false);

                            GameObject UI = sg.UI;
                            if (UI != null)
                            {
                                UI.SetActive(false);
                            }
                        }
                    }
                    //激活第一个模型
                    if (transform.GetChild(0).GetChild(0).GetComponent<ShengjiGongneng>() != null && transform.GetChild(0).GetChild(0).GetComponent<ShengjiGongneng>().UI != null)
                    {
                        transform.GetChild(0).GetChild(0).GetComponent<ShengjiGongneng>().UI.SetActive(true);
                    }
                    transform.GetChild(0).GetChild(0).gameObject.SetActive(true);
                    transform.GetChild(0).GetChild(0).GetComponent<ShengjiGongneng>().Fuwei();
                    
                }

                // These four checks run on the container whatever the branch above did; each
                // component present gets AllowRotation true and its UI shown.
                DragRotation dragRotation = transform.GetChild(0).GetComponent<DragRotation>();
                if (dragRotation != null)
                {
                    dragRotation.AllowRotation = true;
                    if (dragRotation.UI != null)
                    {
                        dragRotation.UI.SetActive(true);
                    }
                }

                RotatingSplit rotatingSplit = transform.GetChild(0).GetComponent<RotatingSplit>();
                if (rotatingSplit != null)
                {
                    rotatingSplit.AllowRotation = true;
                    if (rotatingSplit.UI != null)
                    {
                        rotatingSplit.UI.SetActive(true);
                    }
                }

                RotatingAnimation rotatingAnimation = transform.GetChild(0).GetComponent<RotatingAnimation>();
                if (rotatingAnimation)
                {
                    rotatingAnimation.AllowRotation = true;
                    if (rotatingAnimation.UI != null)
                    {
                        rotatingAnimation.UI.SetActive(true);
                    }
                }

                RotatingAnimationSplit rotatingAnimationSplit = transform.GetChild(0).GetComponent<RotatingAnimationSplit>();
                if (rotatingAnimationSplit)
                {
                    rotatingAnimationSplit.AllowRotation = true;
                    if (rotatingAnimationSplit.UI != null)
                    {
                        rotatingAnimationSplit.UI.SetActive(true);
                    }
                }
            }
			// Moves the container to the scene root, so it no longer follows the target's pose;
			// with no parent, the local position (0,10,1400) is a world position.
			trans = transform.GetChild (0);
			trans.parent = null;
            trans.localPosition = new Vector3(0,10,1400);
            // Records this handler on home as the one whose model is currently detached.
            home.defaultTrackableEventHandler = this;
        }


        public void OnTrackingLost()
        {
			// Reparenting first puts the model back under this target, so the component searches
			// below include it. Clearing trans lets the next found event from any handler run. The
			// parent setter keeps the world position, so the model stays at (0,10,1400) until the
			// next found event moves it again.
			if (trans != null) {
				trans.parent = this.transform;
				trans = null;
			}
            Renderer[] rendererComponents = GetComponentsInChildren<Renderer>(true);
            Collider[] colliderComponents = GetComponentsInChildren<Collider>(true);

            // Disable rendering:
            foreach (Renderer component in rendererComponents)
            {
                component.enabled = false;
            }

            // Disable colliders:
            foreach (Collider component in colliderComponents)
            {
                component.enabled = false;
            }

            Debug.Log("Trackable " + mTrackableBehaviour.TrackableName + " lost");

            if (transform.childCount > 0)
            {
                // Unlike the found path, the models are not deactivated here; only their UIs are
                // hidden and Fuwei is called on each.
                if (transform.GetChild(0).childCount > 0 && transform.GetChild(0).GetChild(0).GetComponent<ShengjiGongneng>() != null)
                {
                    for (int i = 0; i < transform.GetChild(0).childCount; i++)
                    {
                        ShengjiGongneng sg = transform.GetChild(0).GetChild(i).GetComponent<ShengjiGongneng>();
                        if (sg != null)
                        {
                            GameObject UI = sg.UI;
                            if (UI != null)
                            {
                                UI.SetActive(false);
                            }
                            sg.Fuwei();
                        }
                    }
                }
                // Mirrors the found path: each rotation component present gets AllowRotation false
                // and its UI hidden.
                DragRotation dragRotation = transform.GetChild(0).GetComponent<DragRotation>();
                if (dragRotation != null)
                {
                    dragRotation.AllowRotation = false;
                    if (dragRotation.UI != null)
                    {
                        dragRotation.UI.SetActive(false);
                    }
                }

                RotatingSplit rotatingSplit = transform.GetChild(0).GetComponent<RotatingSplit>();
                if (rotatingSplit != null)
                {
                    rotatingSplit.AllowRotation = false;
                    if (rotatingSplit.UI != null)
                    {
                        rotatingSplit.UI.SetActive(false);
                    }
                }

                RotatingAnimation rotatingAnimation = transform.GetChild(0).GetComponent<RotatingAnimation>();
                if (rotatingAnimation)
                {
                    rotatingAnimation.AllowRotation = false;
                    if (rotatingAnimation.UI != null)
                    {
                        rotatingAnimation.UI.SetActive(false);
                    }
                }

                RotatingAnimationSplit rotatingAnimationSplit = transform.GetChild(0).GetComponent<RotatingAnimationSplit>();
                if (rotatingAnimationSplit)
                {
                    rotatingAnimationSplit.AllowRotation = false;
                    if (rotatingAnimationSplit.UI != null)
                    {
                        rotatingAnimationSplit.UI.SetActive(false);
                    }
                }

            }
            // Because this runs on every call, a direct call to OnTrackingLost also stops later
            // lost statuses from reaching it.
            blost = false;
        }

        #endregion // PRIVATE_METHODS
    }
}
