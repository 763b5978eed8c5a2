/*
 * Reveals the Text component's starting string one character at a time, with an optional sound on
 * each character.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class TextTyper : MonoBehaviour {
	
	public AudioSource typingSnd;
	public float letterPause = 0.001f;

	private string message;
	private Text textComp;

	
	// Use this for initialization
	void Start () {
		textComp = GetComponent<Text>();
		message = textComp.text ;
		textComp.text = string.Empty;
        StartCoroutine(TypeText());
    }
	/// <summary>
	/// Each character waits one frame and then letterPause seconds before its sound plays.
	/// </summary>
	IEnumerator TypeText () {
		foreach (char letter in message.ToCharArray()){
			textComp.text += letter;
			yield return 0;
			yield return new WaitForSeconds (letterPause);
			if (typingSnd){
				typingSnd.Play ();
			}
			if (textComp.text.Length >= message.Length && this.gameObject.name== "introText"){
				print ("text over");
			}
		}
	}
	
}
