using UnityEngine;


public class TestScript : MonoBehaviour {
    void OnEnable()
    {
        // Null when this object has no RectTransform.
        RectTransform rt = this.GetComponent<RectTransform>();
    }

    // Update is called once per frame
    void Update () {
	
	}
}
