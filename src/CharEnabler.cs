using UnityEngine;

/// <summary>
/// Shows the set of figures near the train and hides the other, so fewer figures are drawn.
/// </summary>
public class CharEnabler : MonoBehaviour 
{
	public GameObject CharSet;
	public GameObject OtherCharSet;

	public void EnableCharSet()
	{
		CharSet.SetActive(true);
		OtherCharSet.SetActive(false);
	}
}
