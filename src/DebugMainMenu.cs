/*
 * Handles two debug text buttons through static Locks calls: a touch that ends on one unlocks
 * everything, and a touch on the other resets saved preferences; each button hides itself after
 * use.
 */
using System;
using UnityEngine;

[Serializable]
public class DebugMainMenu : MonoBehaviour
{
	public GUIText unlockAll;

	public GUIText resetPreferences;

	public Locks locks;

	public bool alwaysTrue;

	public virtual void Start()
	{
		locks = (Locks)GameObject.Find("Locks").GetComponent(typeof(Locks));
	}

	public virtual void Update()
	{
		foreach (Touch touch in Input.touches)
		{
			if (touch.phase == TouchPhase.Ended)
			{
				// Unlock is checked first, so a touch over both labels only unlocks.
				if (unlockAll.HitTest(touch.position))
				{
					unlockAll.gameObject.SetActive(false);
					Locks.UnlockAll();
				}
				else
				{
					if (resetPreferences.HitTest(touch.position))
					{
						resetPreferences.gameObject.SetActive(false);
						Locks.Reset();
					}
				}
			}
		}
	}

	public virtual void Main()
	{
	}

	public DebugMainMenu()
	{
		this.alwaysTrue = true;
	}
}
