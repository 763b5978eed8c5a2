/*
 * Orbits the camera around target every LateUpdate. Each frame it turns either touchpad input or a
 * short drift that eases in at start into yaw (x) and pitch (y), places the camera at the rotated
 * offset from the target's local position plus Shake, and aims it at the target. The static
 * instance lets other scripts change distance, and ResetCam restores the starting angles and
 * replays the drift.
 */
using UnityEngine;
using TouchControlsKit;
public class OrbitCamera : MonoBehaviour {
	public Transform target;
	public float distance = 5.0f;
	public float xSpeed = 105.0f;
	public float ySpeed = 100.0f;
	
	public float yMinLimit = -20f;
	public float yMaxLimit = 80f;
	
	public float distanceMin = .5f;
	public float distanceMax = 15f;
	
	Rigidbody rigidbody;
	
	float x = 0.0f;
	float y = 0.0f;

	public bool Scroller; 
	public Vector2 XYResets;

	Vector3 tempLook;

	public float DummyTimer;
	public static OrbitCamera instance;
	public Vector3 IniialValue = new Vector3(0,0,0);
	public Vector2 DiffValue = new Vector2(0,0);

	public Vector3 Shake;
	Vector3 temp;
	public bool TrainSelection;
	void Start () 
	{
		instance = this;
		// The starting drift is eased toward zero for roughly 30 frames, while DummyTimer climbs
		// by 0.1 up to 3, before touchpad axes take over.
		DiffValue = new Vector2(-0.05f , -0.1f);
		Vector3 angles = transform.localEulerAngles;
		x = angles.y;
		y = angles.x;
		XYResets =  new Vector2( x, y);
		rigidbody = GetComponent<Rigidbody>();
		
		// Make the rigid body not change rotation
		if (rigidbody != null)
		{
			rigidbody.freezeRotation = true;
		}
	}

	public void ResetCam(){
		x = XYResets.x ;
		y = XYResets.y;
		DummyTimer = 0;
		DiffValue = new Vector2(-0.05f , -0.1f);
	}

	void Update () 
	{
	}
	void LateUpdate () 
	{ 
		// While crashed, a constant yaw drift replaces input, so the camera keeps circling.
		if(GameManager.instance.Crashed){
			DiffValue = new Vector2(-0.05f , 0);
		}else{
			if(DummyTimer < 3){
				DummyTimer += 0.1f;
				DiffValue = Vector2.Lerp(DiffValue , Vector2.zero, 0.8f*Time.deltaTime);
			}else{
				DiffValue = new Vector2(TCKInput.GetAxis("Touchpad",EAxisType.Horizontal) , TCKInput.GetAxis("Touchpad",EAxisType.Vertical));
			}
		}
			
		if (target)
		{
			// The step grows with distance: DiffValue.x -0.05, xSpeed 105 and distance 5 give
			// -0.05*105*5*0.05, about -1.31 degrees per frame.
			x += DiffValue.x * xSpeed * distance*0.05f ;
			y += DiffValue.y * ySpeed * distance*0.05f ;
			
		}
		y = ClampAngle(y, yMinLimit, yMaxLimit);
		// In TrainSelection mode pitch is dropped, yaw is held to -15..65 and the offset points
		// backward along the rotation.
		if(TrainSelection)
			x = newClampAngle (x);
		Quaternion rotation ;
		if(!TrainSelection)
			rotation = Quaternion.Euler(y, x, 0);
		else
			rotation = Quaternion.Euler(0, x, 0);
		Vector3 direction ;
		if(TrainSelection)
			direction= -Vector3.forward *distance;
		else
			direction= Vector3.forward * distance;

		// The position is built from target.localPosition and written to localPosition, but the
		// look direction uses world positions.
		Vector3 position = rotation * direction + (target.localPosition) + Shake;

		transform.localPosition = position;
		transform.rotation = Quaternion.LookRotation(target.position - transform.position);
	}
	
	
	/// <summary>
	/// Only one turn is unwrapped before clamping: 370 becomes 10, while 730 becomes 370 and then
	/// clamps to max.
	/// </summary>
	public static float ClampAngle(float angle, float min, float max)
	{
		if (angle < -360f)
			angle += 360f;
		if (angle > 360f)
			angle -= 360f;
		return Mathf.Clamp(angle, min, max);
	}
	public static float newClampAngle(float angle)
	{
		if (angle < -360f)
			angle += 360f;
		if (angle > 360f)
			angle -= 360f;
		return Mathf.Clamp(angle, -15, 65);
	}

	Vector3 ConvertToViewport(Vector3 MousePos){
		return new Vector3(MousePos.x / Screen.width , MousePos.y / Screen.height , 0);
	}
}
