/*
 * Drives a horizontal turn slider. A pointer press starts dragging. While dragging, each touch on
 * the left half of the screen moves the thumb within the control's screen rectangle and asks the
 * game manager for a turn. Releasing clears the static Dragging flag, which the train engine also
 * reads, and the thumb then eases back to its start.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class TurnSlider : MonoBehaviour, IPointerUpHandler, IPointerDownHandler
{
	public GameObject Thumb;
	public Canvas canvas;
	private Vector3 initPos;
	public static bool Dragging;

	Rect MyRect;

	public static float OutputValue;								//code to implement left and right turn UI button and process to slide the omniton or the button.

	private Vector3 pos;

	void Start () 
	{
		OutputValue = 0.0f;
		initPos = Thumb.transform.position;
		MyRect = GetScreenRect (this.GetComponent<RectTransform> (), canvas);
	}

	void Update () 
	{
		if (MyRect.Contains (Input.mousePosition)) 
		{
		}

		if (Dragging) 
		{
			if (Input.touchCount > 0) 
			{
				for (int i = 0; i < Input.touchCount; i++) 
				{
					Touch myTouch = Input.GetTouch (i);

					// Every qualifying touch in the loop moves the thumb, so the last one wins.
					if (myTouch.position.x < Screen.width / 2) 
					{
						pos = myTouch.position;
						pos.y = Thumb.transform.position.y;
						pos.x = Mathf.Clamp (pos.x, MyRect.xMin, MyRect.xMax);  
						Thumb.transform.position = pos;
						// More than 5 units right of the start calls TakeTurn(false), more than 5
						// left calls TakeTurn(true), and nothing is called in between.
						if (pos.x - initPos.x > 5) 
						{
							GameManager.instance.TakeTurn (false);
						} 
						else if (pos.x - initPos.x < -5) 
						{
							GameManager.instance.TakeTurn (true);
						}	
					}
				}
			}
		} else 
		{
			if (Thumb.transform.position != initPos) 
			{
				// Each frame closes Time.deltaTime*10 of the remaining gap, about 0.17 at 60
				// frames per second.
				Thumb.transform.position = Vector3.Lerp (Thumb.transform.position, initPos, Time.deltaTime*10);
			}
		}
	}

	public virtual void OnPointerDown (PointerEventData ped)
	{
		Debug.Log ("Down");
		Dragging = true;
		TrainController.mouseOverUI = true;
	}

	public virtual void OnPointerUp (PointerEventData ped)
	{
		Debug.Log ("Up");
		Dragging = false;
	}

	/// <summary>
	/// Converts the top-left and bottom-right world corners to screen points, then flips y so the
	/// rectangle is measured down from the top of the screen.
	/// </summary>
	public static Rect GetScreenRect(RectTransform rectTransform,Canvas canvas)
	{
		Vector3[] corners = new Vector3[4];
		Vector3[] screenCorners = new Vector3[2];  
		rectTransform.GetWorldCorners(corners);
		// Overlay canvases, and camera canvases with no camera set, convert with a null camera.
		if (canvas.renderMode == RenderMode.ScreenSpaceOverlay ||
			(canvas.renderMode == RenderMode.ScreenSpaceCamera && canvas.worldCamera == null))
		{
			screenCorners[0] = RectTransformUtility.WorldToScreenPoint(null, corners[1]);
			screenCorners[1] = RectTransformUtility.WorldToScreenPoint(null, corners[3]);
		}
		else
		{
			screenCorners[0] = RectTransformUtility.WorldToScreenPoint(canvas.worldCamera, corners[1]);
			screenCorners[1] = RectTransformUtility.WorldToScreenPoint(canvas.worldCamera, corners[3]);
		}
		screenCorners[0].y = Screen.height - screenCorners[0].y;
		screenCorners[1].y = Screen.height - screenCorners[1].y;

		return new Rect(screenCorners[0], screenCorners[1] - screenCorners[0]);
	}
}
