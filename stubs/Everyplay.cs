// Stand-in for the Everyplay video recorder (not rebuilt): it keeps whether it records and the
// metadata, and prints what it would share.
using System;
using System.Collections.Generic;

public static class Everyplay
{
	public static bool recordingSupported = true;
	public static bool recording;
	public static readonly Dictionary<string, object> metadata = new Dictionary<string, object>();

	public static bool IsRecordingSupported() { return recordingSupported; }

	public static void StartRecording() { recording = true; }

	public static void StopRecording() { recording = false; }

	public static void SetMetadata(string key, object val) { metadata[key] = val; }

	public static void ShowSharingModal() { Console.WriteLine("Everyplay: share the recording with " + string.Join(", ", metadata)); }
}
