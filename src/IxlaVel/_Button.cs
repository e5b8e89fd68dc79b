using UnityEngine;

namespace IxlaVel.Gaming.Engine
{
	/// <summary>
	/// Touch button. It answers only while GameEngine.CurrentLayer equals Layer. A press inside its
	/// on-screen bounds posts GotFocusEvent; the release posts LostFocusEvent, then ClickEvent when
	/// it is still inside. Empty event names post nothing.
	/// </summary>
	public abstract class _Button : MonoBehaviour
	{
		public string Layer;
		
		public string ClickEvent;
		public string GotFocusEvent;
		public string LostFocusEvent;
		
		/// <summary>
		/// Extra touch margin in screen pixels: width widens left and right, height up and down.
		/// </summary>
		public Rect TouchBuffer;
		
		bool isPressed;
		
		// Protected so the engine finds it on the concrete Button too.
		protected virtual void Update()
		{
			if(Input.GetMouseButtonDown(0))
			{
				if(GameEngine.CurrentLayer != "Disable" && !string.IsNullOrEmpty(Layer) && GameEngine.CurrentLayer == Layer)
				{
					if(isInside(Input.mousePosition))
					{
						isPressed = true;
						post(GotFocusEvent);
					}
				}
			}
			else if(Input.GetMouseButtonUp(0))
			{
				if(isPressed)
				{
					isPressed = false;
					bool isClick = isInside(Input.mousePosition);
					post(LostFocusEvent);
					if(isClick)
					{
						post(ClickEvent);
					}
				}
			}
		}
		
		void post(string eventName)
		{
			if(string.IsNullOrEmpty(eventName))
			{
				return;
			}
			NotificationCentre.PostNotification(eventName, new ButtonEventArgs { Container = gameObject });
		}
		
		/// <summary>
		/// Projects the collider's world bounds to the screen and widens them by TouchBuffer.
		/// </summary>
		bool isInside(Vector3 screenPos)
		{
			Collider col = collider;
			Camera cam = Camera.main;
			if(col == null || cam == null)
			{
				return false;
			}
			
			Bounds bounds = col.bounds;
			Vector3 pMin = cam.WorldToScreenPoint(bounds.min);
			Vector3 pMax = cam.WorldToScreenPoint(bounds.max);
			
			float xMin = Mathf.Min(pMin.x, pMax.x) - TouchBuffer.width;
			float xMax = Mathf.Max(pMin.x, pMax.x) + TouchBuffer.width;
			float yMin = Mathf.Min(pMin.y, pMax.y) - TouchBuffer.height;
			float yMax = Mathf.Max(pMin.y, pMax.y) + TouchBuffer.height;
			
			return screenPos.x >= xMin && screenPos.x <= xMax && screenPos.y >= yMin && screenPos.y <= yMax;
		}
	}
}
