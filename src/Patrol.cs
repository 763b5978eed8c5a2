/*
 * Walks the object back and forth between Pos1 and Pos2 at Speed, but only when curAnim is above
 * zero. Start also applies that animation value through a deferred Invoke.
 */
using UnityEngine;

public class Patrol : MonoBehaviour {
	public float Speed = 1;
	public Vector3 Target;
	public Transform Pos1;
	public Transform Pos2;
	Animator MyAnimator;
	public int curAnim;

	// Use this for initialization
	void Start () {
		Target = Pos2.transform.position;
		if(curAnim > 0)
				Invoke("addDelay",0);
	}

	void addDelay(){
		GetComponent<Animator>().SetInteger("CurAnim", curAnim);
		GetComponent<Animator>().SetTrigger("Transit");
	}
	// Update is called once per frame
	void Update () {
		if(curAnim > 0){
			transform.position = Vector3.MoveTowards(transform.position , Target , Time.deltaTime*Speed);
			transform.LookAt(Target);
			// The target switches once the object is within 3 units, so it turns before reaching
			// the exact point.
			if(Vector3.Distance(transform.position , Target) < 3){
				if(Target == Pos1.position){
					Target = Pos2.position;
				}else{
					Target = Pos1.position;
				}
			}
		}
	}


}
