/*
 * Shows lockIcon unless "TrainUnlocked" plus CurIndex holds "true", checked once at Start.
 */
using UnityEngine;

public class TrainSelectionIcon : MonoBehaviour {
public int CurIndex;
	public GameObject lockIcon;

	void Start(){
		if(PlayerPrefs.GetString("TrainUnlocked" + CurIndex) == "true"){
			lockIcon.SetActive(false);
		}else{
			lockIcon.SetActive(true);

		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
