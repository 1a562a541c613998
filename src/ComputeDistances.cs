/*
 * For each ordered pair of distinct islands, logs the distance between them divided by 100 and
 * rounded, labelled with their parents' names; each pair is printed twice, once in each direction.
 */
using Boo.Lang.Runtime;
using System;
using UnityEngine;

[Serializable]
public class ComputeDistances : MonoBehaviour
{
	public GameObject[] islands;

	public virtual void Start()
	{
		foreach (GameObject island in islands)
		{
			foreach (GameObject other in islands)
			{
				if (island != other)
				{
					float distance = Vector3.Distance(island.transform.position, other.transform.position);
					distance /= 100f;
					distance = Mathf.Round(distance);
					print(RuntimeServices.op_Addition(island.transform.parent.name + " to " + other.transform.parent.name + " = ", distance));
				}
			}
		}
	}

	public virtual void Main()
	{
	}
}
