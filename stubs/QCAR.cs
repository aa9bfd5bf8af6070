// Stand-in for the Vuforia (QCAR) extension: no camera is driven. It keeps the focus mode that the scripts
// set, tells the screen's orientation, and holds each image target's tracking state, which the start sets
// from its input as the camera would on finding or losing a marker.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The device's camera; a new focus mode is printed.
/// </summary>
public class CameraDevice
{
	public enum FocusMode
	{
		FOCUS_MODE_CONTINUOUSAUTO,
		FOCUS_MODE_TRIGGERAUTO
	}

	public static readonly CameraDevice Instance = new CameraDevice();

	/// <summary>
	/// The focus mode last set; none before the first call.
	/// </summary>
	public FocusMode? Mode { get; private set; }

	public bool SetFocusMode(FocusMode mode)
	{
		if (Mode != mode)
		{
			Player.Print("focus " + mode);
		}
		Mode = mode;
		return true;
	}
}

/// <summary>
/// Screen queries of the QCAR runtime.
/// </summary>
public static class QCARRuntimeUtilities
{
	public static bool IsLandscapeOrientation
	{
		get { return Screen.width > Screen.height; }
	}
}

/// <summary>
/// Told when the camera finds or loses an image target.
/// </summary>
public interface ITrackableEventHandler
{
	void OnTrackableStateChanged(TrackableBehaviour.Status previousStatus, TrackableBehaviour.Status newStatus);
}

/// <summary>
/// An image target: its marker's name and whether the camera sees it.
/// </summary>
public class TrackableBehaviour : MonoBehaviour
{
	public enum Status
	{
		NOT_FOUND,
		DETECTED,
		TRACKED
	}

	public string TrackableName { get; set; }
	private Status status = Status.NOT_FOUND;
	private readonly List<ITrackableEventHandler> handlers = new List<ITrackableEventHandler>();

	/// <summary>
	/// A handler that registers while the marker is in view hears of it at once.
	/// </summary>
	public void RegisterTrackableEventHandler(ITrackableEventHandler handler)
	{
		handlers.Add(handler);
		if (status != Status.NOT_FOUND)
		{
			handler.OnTrackableStateChanged(status, status);
		}
	}

	/// <summary>
	/// The camera sees the marker of that name and no other; null, none.
	/// </summary>
	public static void Track(string name)
	{
		// Targets lost go first, so that handlers hear last of the one found.
		foreach (TrackableBehaviour target in Player.Objects.Select(o => o.GetComponent<TrackableBehaviour>()).Where(t => t != null).OrderBy(t => t.TrackableName == name))
		{
			Status previous = target.status;
			target.status = target.TrackableName == name ? Status.TRACKED : Status.NOT_FOUND;
			if (target.status != previous)
			{
				target.handlers.ForEach(h => h.OnTrackableStateChanged(previous, target.status));
			}
		}
	}
}
