// Stand-in for the Vuforia AR SDK: the behaviours the scene carries, and trackables whose status the host
// (the player, a test) reports in place of the camera.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Vuforia
{
	public interface ITrackableEventHandler
	{
		void OnTrackableStateChanged(TrackableBehaviour.Status previousStatus, TrackableBehaviour.Status newStatus);
	}

	public abstract class TrackableBehaviour : MonoBehaviour
	{
		public enum Status { UNKNOWN, NOT_FOUND, DETECTED, TRACKED, EXTENDED_TRACKED }

		readonly List<ITrackableEventHandler> handlers = new List<ITrackableEventHandler>();

		public string TrackableName = "";
		public Status CurrentStatus { get; private set; }

		public void RegisterTrackableEventHandler(ITrackableEventHandler handler) { handlers.Add(handler); }

		/// <summary>Host member: the camera sees the target in a new status; each registered handler hears of it.</summary>
		public void SetStatus(Status newStatus)
		{
			Status previous = CurrentStatus;
			CurrentStatus = newStatus;
			foreach (ITrackableEventHandler handler in handlers.ToArray())
				handler.OnTrackableStateChanged(previous, newStatus);
		}
	}

	public abstract class ImageTargetAbstractBehaviour : TrackableBehaviour { }
	public abstract class CylinderTargetAbstractBehaviour : TrackableBehaviour { }
	public abstract class BackgroundPlaneAbstractBehaviour : MonoBehaviour { }
	public abstract class CloudRecoAbstractBehaviour : MonoBehaviour { }
	public abstract class DeviceTrackerAbstractBehaviour : MonoBehaviour { }
	public abstract class DigitalEyewearAbstractBehaviour : MonoBehaviour { }
	public abstract class HideExcessAreaAbstractBehaviour : MonoBehaviour { }

	[AttributeUsage(AttributeTargets.Method)]
	public sealed class FactorySetter : Attribute { }

	public class BehaviourComponentFactory
	{
		public static BehaviourComponentFactory Instance { get; set; }
	}

	public class VuforiaBehaviourComponentFactory : BehaviourComponentFactory { }
}
