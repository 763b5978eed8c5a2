// Plain stand-in for the game's ad and in-app billing layer, not that layer: it shows no ad and
// answers every purchase unpaid.
using System;
using UnityEngine;

public class AdManager : MonoBehaviour
{
	public static AdManager instance;
	public enum PageType { Upgrade }

	void Awake()
	{
		instance = this;
	}

	public void RunActions(PageType page, int levelsUnlocked, int count)
	{
	}

	/// <summary>Nothing is bought: a callback given hears false.</summary>
	public void BuyItem(int item, bool consumable, Action<bool> callback)
	{
		if (callback != null)
			callback(false);
	}
}
