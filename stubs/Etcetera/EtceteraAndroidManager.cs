// Stand-in for Prime31's EtceteraAndroidManager: the dialogs' events, raised by the EtceteraAndroid stand-in.
using System;

public static class EtceteraAndroidManager
{
	public static event Action<string> alertButtonClickedEvent;

	internal static void RaiseAlertButtonClicked(string positiveButton)
	{
		if (alertButtonClickedEvent != null)
			alertButtonClickedEvent(positiveButton);
	}
}
