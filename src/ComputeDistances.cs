using Boo.Lang.Runtime;
using System;
using UnityEngine;

[Serializable]
public class ComputeDistances : MonoBehaviour
{
	public GameObject[] islands;

	/// <summary>
	/// Prints every ordered pair, so each pair appears twice, as A to B and B to A. Only prints; no
	/// state changes.
	/// </summary>
	public virtual void Start()
	{
		GameObject[] array = islands;
		int num = 0;
		int num2 = ((!(array is System.Array)) ? array.Length : ((System.Array)array).Length);
		while (num < num2)
		{
			GameObject gameObject = array[num];
			int num3 = 0;
			GameObject[] array2 = islands;
			int num4 = ((!(array2 is System.Array)) ? array2.Length : ((System.Array)array2).Length);
			while (num3 < num4)
			{
				GameObject gameObject2 = array2[num3];
				if (gameObject != gameObject2)
				{
					float num5 = Vector3.Distance(gameObject.transform.position, gameObject2.transform.position);
					// Units are divided by 100 and rounded. For example, 12,345 becomes 123.
					num5 /= (float)100;
					num5 = Mathf.Round(num5);
					// Every island needs a parent transform, because its parent's name is printed.
					print(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(string.Empty, gameObject.transform.parent.name), " to "), gameObject2.transform.parent.name), " = "), num5));
				}
				num3++;
			}
			num++;
		}
	}

	public virtual void Main()
	{
	}
}
