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
		// Needs a GameObject named "Locks" carrying a Locks component, or this line throws.
		locks = (Locks)GameObject.Find("Locks").GetComponent(typeof(Locks));
	}

	public virtual void Update()
	{
		Vector2 vector = default(Vector2);
		Touch[] touches = Input.touches;
		int num = 0;
		int num2 = ((!(touches is System.Array)) ? touches.Length : ((System.Array)touches).Length);
		while (num < num2)
		{
			vector = touches[num].position;
			Touch touch = touches[num];
			if (touch.phase == TouchPhase.Ended)
			{
				// Else-if means one touch triggers at most one action. Each text hides itself
				// after use, so it acts once per scene load.
				if (unlockAll.HitTest(vector))
				{
					unlockAll.gameObject.SetActive(false);
					Locks.UnlockAll();
				}
				else
				{
					if (resetPreferences.HitTest(vector))
					{
						resetPreferences.gameObject.SetActive(false);
						Locks.Reset();
					}
				}
			}
			num++;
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
