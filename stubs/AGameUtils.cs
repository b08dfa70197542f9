// Stand-in for the AGameUtils plug-in's feedback call: it opens a feedback mail address through
// Application.OpenURL.
using UnityEngine;

public static class AGameUtils
{
	public static void SendFeedbackMail()
	{
		Application.OpenURL("mailto:feedback@example.com?subject=Feedback");
	}
}
