/*
 * Holds a speed limit and, when a text object is assigned, writes it into that object's text mesh
 * at start.
 */
using UnityEngine;

public class SpeedZone : MonoBehaviour 
{
	public int Limit=100;
	public GameObject SpeedText;
	public GameObject Board;

	void Start () 
	{
		if(SpeedText)
		{
			SpeedText.GetComponent<TextMesh> ().text = Limit.ToString ();
		}
	}
}
