using UnityEngine;

public class VideoRecordManager : MonoBehaviour {

	/// <summary>
	/// Static, so Stop on any instance acts on a recording started through another.
	/// </summary>
	static bool bStarted=false;

	public VideoRecordManager()
	{
	}

	// Use this for initialization
	void Start () 
	{
	}

	public void Record()
	{
		print("Record:Everyplay");
		
		// Is recording supported?
		if(Everyplay.IsRecordingSupported())
		{
			// Then do the recording logic!
			print("CanRecord:Everyplay");
			Everyplay.StartRecording();
			// Set only when recording is supported, so Stop does nothing on devices without it.
			bStarted = true;
		}
	}
	
	public void Stop()
	{
		print("Stop:Everyplay");
	
		// Were we recording? If so, stop and show the sharing dialog
		if (bStarted)
		{
			print("Stop:Stopping");
			// Stop recording
			Everyplay.StopRecording();
			bStarted = false;
			
			// Add metadata
			Everyplay.SetMetadata ("Rating", "Rating");
			Everyplay.SetMetadata ("Message", "Message");
				
			// Show sharing dialog
			Everyplay.ShowSharingModal();
		}
	}
}
