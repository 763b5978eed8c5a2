using UnityEngine;

/// <summary>
/// Shows one of the menu's panels at a time.
/// </summary>
public class MenuManager : MonoBehaviour {

	public static MenuManager instance;
	public GameObject[] Menus;

	void Awake () {
		instance = this;
	}

	public void ShowMenu(int index){
		for(int i = 0 ; i < Menus.Length ; i ++){
			Menus[i].SetActive(i == index);
		}
	}
}
