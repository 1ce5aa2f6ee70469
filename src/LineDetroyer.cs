using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Blasts the cubes of a cleared line: each gets an effect of its colour, and deactivating it
/// returns it to the pool.
/// </summary>
public class LineDetroyer : MonoBehaviour
{
	public static void Init(List<Collider> cubes, GMM gmm)
	{
		for (int i = 0; i < cubes.Count; i++) {
			GameObject ef = Instantiate (gmm.effects0 [int.Parse (cubes [i].name)]);
			ef.transform.position = cubes [i].transform.position;
			ef.SetActive (true);
			Destroy (ef, 1.5f);
			cubes [i].gameObject.SetActive (false);
		}
	}
}
