// Small working replacement of the TouchControlsKit asset, not the asset: a touchpad whose axes
// follow the movement of the first touch while it is active.
using UnityEngine;

namespace TouchControlsKit
{
	public enum EAxisType { Horizontal, Vertical }

	public class TCKTouchpad : MonoBehaviour
	{
		public bool isActive = true;
		public float sensitivity = 0.1f;
	}

	public static class TCKInput
	{
		/// <summary>Reads the touchpad on the active object of that name; 0 when none is touched.</summary>
		public static float GetAxis(string name, EAxisType axis)
		{
			GameObject pad = GameObject.Find(name);
			TCKTouchpad touchpad = pad ? pad.GetComponent<TCKTouchpad>() : null;
			if (!touchpad || !touchpad.isActive || Input.touchCount == 0)
				return 0;
			Vector2 delta = Input.GetTouch(0).deltaPosition * touchpad.sensitivity;
			return axis == EAxisType.Horizontal ? delta.x : delta.y;
		}
	}
}
