/*
 * Fades a CS_Cloud in and out forever: it lowers Fading from 1 to 0 over duration seconds, holds
 * for waitDuration, raises it back to 1, holds again and repeats. The coroutine starts on each
 * enable.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class FadeCloud : MonoBehaviour
{
	public float duration;

	public float waitDuration;

	private float m_PassedTime;

	private CS_Cloud m_Cloud;

	public virtual void OnEnable()
	{
		m_Cloud = GetComponent<CS_Cloud>();
		if (m_Cloud != null)
		{
			StartCoroutine(Fading());
		}
		else
		{
			Debug.LogError("FadeCloud script is not in a GameObject that contains a CS_Cloud!");
		}
	}

	public virtual IEnumerator Fading()
	{
		yield return null;
		while (true)
		{
			m_PassedTime = 0;
			while (m_PassedTime < duration)
			{
				// With the default 10-second fades and 3-second holds, a full cycle lasts about 26
				// seconds.
				m_Cloud.Fading = 1 - m_PassedTime / duration;
				m_PassedTime += Time.deltaTime;
				yield return null;
			}
			m_Cloud.Fading = 0;
			yield return new WaitForSeconds(waitDuration);
			m_PassedTime = 0;
			while (m_PassedTime < duration)
			{
				m_Cloud.Fading = m_PassedTime / duration;
				m_PassedTime += Time.deltaTime;
				yield return null;
			}
			m_Cloud.Fading = 1;
			yield return new WaitForSeconds(waitDuration);
		}
	}

	public virtual void Main()
	{
	}

	public FadeCloud()
	{
		this.duration = 10f;
		this.waitDuration = 3f;
	}
}
