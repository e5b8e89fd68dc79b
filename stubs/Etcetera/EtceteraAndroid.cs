// Stand-in for Prime31's Etcetera plug-in (EtceteraAndroid: native alerts, progress dialog, email composer): prints each call and keeps what shows.
using UnityEngine;

public static class EtceteraAndroid
{
	// The open alert (null when none).
	public static string AlertTitle;
	public static string AlertMessage;
	public static string AlertButton;
	public static bool IsProgressDialogShowing;
	public static string ProgressDialogMessage;
	// The last email composed (null when none).
	public static string EmailTo;
	public static string EmailSubject;
	public static string EmailBody;
	public static bool EmailIsHTML;

	public static bool IsAlertOpen
	{
		get { return AlertButton != null; }
	}

	public static void showAlert(string title, string message, string positiveButton)
	{
		Debug.Log("EtceteraAndroid.showAlert(" + title + ", " + message + ", " + positiveButton + ")");
		AlertTitle = title;
		AlertMessage = message;
		AlertButton = positiveButton;
	}

	public static void showProgressDialog(string title, string message)
	{
		Debug.Log("EtceteraAndroid.showProgressDialog(" + title + ", " + message + ")");
		IsProgressDialogShowing = true;
		ProgressDialogMessage = message;
	}

	public static void hideProgressDialog()
	{
		Debug.Log("EtceteraAndroid.hideProgressDialog()");
		IsProgressDialogShowing = false;
		ProgressDialogMessage = null;
	}

	public static void showEmailComposer(string toAddress, string subject, string text, bool isHTML)
	{
		Debug.Log("EtceteraAndroid.showEmailComposer(" + toAddress + ", " + subject + ", " + text + ", " + isHTML + ")");
		EmailTo = toAddress;
		EmailSubject = subject;
		EmailBody = text;
		EmailIsHTML = isHTML;
	}

	// Host/test side: the user presses the open alert's button: it closes and alertButtonClickedEvent
	// gets the button's text. False when no alert is open.
	public static bool PressAlertButton()
	{
		if (!IsAlertOpen)
			return false;
		string button = AlertButton;
		AlertTitle = null;
		AlertMessage = null;
		AlertButton = null;
		Debug.Log("EtceteraAndroid: alert button pressed: " + button);
		EtceteraAndroidManager.RaiseAlertButtonClicked(button);
		return true;
	}

	// Test only: no alert, no progress dialog, no email.
	public static void Reset()
	{
		AlertTitle = null;
		AlertMessage = null;
		AlertButton = null;
		IsProgressDialogShowing = false;
		ProgressDialogMessage = null;
		EmailTo = null;
		EmailSubject = null;
		EmailBody = null;
		EmailIsHTML = false;
	}
}
