using UnityEngine;

/// <summary>
/// Shows only the child shape matching the selected train; children must follow train order, with
/// train 1 as the first child.
/// </summary>
public class ParkingSpot : MonoBehaviour {

	public Transform ShapesParent;
	GameObject[] TrainShapes;
	// Use this for initialization
	void Start () {
		TrainShapes = new GameObject[ShapesParent.transform.childCount];
		for(int i = 0 ; i < TrainShapes.Length ; i ++){
			TrainShapes[i] = ShapesParent.transform.GetChild(i).gameObject;
			TrainShapes[i].SetActive(false);
		}
		TrainShapes[GameManager.instance.SelTrain -1].SetActive(true);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
