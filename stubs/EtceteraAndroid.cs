// Stand-in for the Etcetera Android plug-in's e-mail composer (a device, not rebuilt): it prints the
// e-mail that it would open and the size of its attachment.
using System;
using System.IO;

public static class EtceteraAndroid
{
	public static void showEmailComposer(string toAddress, string subject, string text, bool isHTML, string attachmentFilePath)
	{
		Console.WriteLine("EtceteraAndroid: e-mail to '" + toAddress + "', subject '" + subject + "', attachment " + attachmentFilePath + " (" + new FileInfo(attachmentFilePath).Length + " bytes)");
	}
}
