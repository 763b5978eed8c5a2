/*
 * Walks a passenger figure along iTween paths built from the children of path groups. Awake reads
 * the saved "SelectedLevel": level 1 shows Child, any other level shows stationPassenger. It takes
 * that model's Animator and fills Path and stepOutPath from the matching group pair. StepIn and
 * StepOut start the walk animation, follow their path and call HideChild when done. Reposition
 * restores the saved pose and shows the model again.
 */
using UnityEngine;

public class Passenger : MonoBehaviour {

	public Transform PathGroup;
	public Transform outPathGroup;

	//if in scene 2
	public Transform PathGroupPassenger;
	public Transform outPathGroupPassenger;

	Transform[] Path;
	Transform[] stepOutPath;
	Vector3 initPosition;
	Vector3 initRotaion;

	public GameObject Child;
	public GameObject stationPassenger;

	Animator Anim;
	public float StepoutDelay = 1;
	public float StepInDelay = 0.6f;
	int selLevel;
	void Start () {
	}

void Awake(){

		selLevel = PlayerPrefs.GetInt("SelectedLevel");
		print("selected level is " + selLevel);

		if(selLevel == 1){

						if(Child){
							Child.SetActive(true);
							Anim = Child.GetComponent<Animator>();
						}
						if(stationPassenger){
							stationPassenger.SetActive(false);
						}
		
		}else{


						if(Child){
							Child.SetActive(false);
						}
						if(stationPassenger){
							stationPassenger.SetActive(true);
							Anim = stationPassenger.GetComponent<Animator>();
						}
		
		}

		// The local pose is saved here so Reposition can put the figure back after any walk.
		initPosition = transform.localPosition;
		initRotaion = transform.localRotation.eulerAngles;


		//Main Driver
		if(Child.activeInHierarchy){
			print("for driver");
			Path = new Transform[PathGroup.childCount];
			for(int i = 0 ; i < PathGroup.childCount ; i ++){
				Path[i] = PathGroup.GetChild(i);
			}
		}



		if(Child.activeInHierarchy){
			print("for driver");
				stepOutPath = new Transform[outPathGroup.childCount];
				for(int i = 0 ; i < outPathGroup.childCount ; i ++){
					stepOutPath[i] = outPathGroup.GetChild(i);
				}
			
		}

		//lObby Passenger

		if(stationPassenger.activeInHierarchy){
			print("for passenger");

				Path = new Transform[PathGroupPassenger.childCount];
				for(int i = 0 ; i < PathGroupPassenger.childCount ; i ++){
					Path[i] = PathGroupPassenger.GetChild(i);
				}

		}
		if(stationPassenger.activeInHierarchy){

			stepOutPath = new Transform[outPathGroupPassenger.childCount];
			for(int i = 0 ; i < outPathGroupPassenger.childCount ; i ++){
				stepOutPath[i] = outPathGroupPassenger.GetChild(i);
			}
		}

	}

	// Update is called once per frame
	void Update () {
	
	}

	public void StepIn(){
		Anim.SetInteger("CurAnim", 1);
		Anim.SetTrigger("Transit");
		// The walk lasts 6 seconds after StepInDelay and turns along the path; HideChild is sent
		// to this object as the oncomplete message.
		iTween.MoveTo(gameObject,iTween.Hash("path" , Path , "time" , 6,"delay" , StepInDelay, "orienttopath", true , "oncomplete" , "HideChild" , "oncompletetarget" , gameObject , "easetype" , iTween.EaseType.linear) ); 
		Invoke ("triggerAnim" ,1);
	}
	void triggerAnim(){
	}

	public void StepOut(){
		if(selLevel == 1){
					Child.SetActive(true);
		}else{
					stationPassenger.SetActive(true);
		}
		Anim.SetInteger("CurAnim", 1);
		Anim.SetTrigger("Transit");
		// The figure snaps to the first step-out point so the walk starts there rather than
		// wherever it was hidden.
		transform.position = stepOutPath[0].position;
		iTween.MoveTo(gameObject,iTween.Hash("path" , stepOutPath , "time" , 5 , "delay" , StepoutDelay, "orienttopath", true , "oncomplete" , "HideChild" , "oncompletetarget" , gameObject , "easetype" , iTween.EaseType.linear)); 
	}
	public void showClose(){
	}

	/// <summary>
	/// Both models are hidden whatever the level; StepOut or Reposition re-shows the one for the
	/// selected level.
	/// </summary>
	public void HideChild(){
		Child.SetActive(false);
		stationPassenger.SetActive(false);
	}

	public void Reposition(){
		// Setting CurAnim to 0 and firing Transit switches the Animator back to the state for
		// value 0.
		Anim.SetInteger("CurAnim", 0);
		Anim.SetTrigger("Transit");
		transform.localPosition = initPosition;
		transform.localRotation = Quaternion.Euler(initRotaion);
		if(selLevel == 1){
					Child.SetActive(true);
		}else{
					stationPassenger.SetActive(true);
		}
	}
}
