using UnityEngine;

namespace IxlaVel.Gaming.Engine
{
	/// <summary>
	/// Passed to every observer of a button notification.
	/// </summary>
	public class ButtonEventArgs : System.EventArgs
	{
		/// <summary>
		/// The GameObject of the button that posted the notification.
		/// </summary>
		public GameObject Container;
	}
}
