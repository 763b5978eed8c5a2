/*
 * While exactly two touches are down and count is 2, it disables the touchpad and turns pinching
 * into OrbitCamera distance; otherwise the touchpad is re-enabled.
 */
using UnityEngine;
using TouchControlsKit;

public class PinchZoom : MonoBehaviour

{
	public int count;
	public TCKTouchpad TouchPad;
	public float zoomSpeed = 0.5f;
	
	void Update()
	{
		// Check if there are two touches on the device...
		if(Input.touchCount == 2 && count == 2){
			TouchPad.isActive = false;

			Touch touchZero = Input.GetTouch(0);
			Touch touchOne = Input.GetTouch(1);

			Vector2 touchZeroPrevPos = touchZero.position - touchZero.deltaPosition;
			Vector2 touchOnePrevPos = touchOne.position - touchOne.deltaPosition;

			float prevTouchDeltaMag = (touchZeroPrevPos - touchOnePrevPos).magnitude;
			float touchDeltaMag = (touchZero.position - touchOne.position).magnitude;

			// Spreading the fingers gives a negative difference and brings the camera closer. A
			// gap growing from 100 to 110 gives -10, which is clamped to -0.8, within the overall
			// range 4..30.
			float deltaMagnitudeDiff = Mathf.Clamp(prevTouchDeltaMag - touchDeltaMag , -0.8f , 0.8f);
			OrbitCamera.instance.distance = Mathf.Clamp(OrbitCamera.instance.distance + deltaMagnitudeDiff , 4 , 30);
		}else{
			TouchPad.isActive = true;
		}
	}
}
