/*
 * Turns its game object off delay seconds, 1.2 by default, after each enable.
 */
using UnityEngine;
using System.Collections;

public class DisableParticle : MonoBehaviour
{


	public float delay=1.2f;
	void OnEnable()
	{
		StartCoroutine (DisableIt ());
	}
	
	IEnumerator DisableIt()
	{
		yield return new WaitForSeconds( delay);
		gameObject.SetActive(false);
	}
}
