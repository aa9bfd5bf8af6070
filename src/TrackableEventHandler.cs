using UnityEngine;

/// <summary>
/// Sits on an image target and tells the MainController when the camera finds or loses its marker.
/// </summary>
public class TrackableEventHandler : MonoBehaviour, ITrackableEventHandler
{
	public MainController mainController;
	
	private TrackableBehaviour trackableBehaviour;
	
	void Start()
	{
		trackableBehaviour = GetComponent<TrackableBehaviour>();
		trackableBehaviour.RegisterTrackableEventHandler(this);
	}
	
	public void OnTrackableStateChanged(TrackableBehaviour.Status previousStatus, TrackableBehaviour.Status newStatus)
	{
		// The target's name picks the model, so it must match the model object's name.
		if (newStatus == TrackableBehaviour.Status.DETECTED || newStatus == TrackableBehaviour.Status.TRACKED)
		{
			mainController.Found = true;
			mainController.LastFound = trackableBehaviour.TrackableName;
		}
		else
		{
			mainController.Found = false;
		}
	}
}
