/*
 * On enable, stops and clears every particle system in this object and its children, then waits
 * one frame and plays them all again from the cached array.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CFX_ShurikenThreadFix : MonoBehaviour {
	
	private ParticleSystem[] systems;
	
	void OnEnable () {
		systems = GetComponentsInChildren<ParticleSystem>();
		foreach (ParticleSystem ps in systems)
		{
			ps.Stop(true);
			ps.Clear(true);
		}
		StartCoroutine("WaitFrame");
	}
	
	IEnumerator WaitFrame() {
		yield return null;
		foreach (ParticleSystem ps in systems)
			ps.Play();
	}
}
