/*
 * Counts down effectDuration from each enable, then stops the particle system and its children
 * once and disables any CFX_Demo_Translate on the same object so it stops moving.
 */
using UnityEngine;


[RequireComponent(typeof (ParticleSystem))]
public class CFX_AutoStopLoopedEffect : MonoBehaviour
{
	public float effectDuration = 2.5f;
	private float currentTimer;
	
	void OnEnable()
	{
		currentTimer = effectDuration;
	}

	void Update()
	{
		if (currentTimer > 0)
		{
			currentTimer -= Time.deltaTime;
			if (currentTimer <= 0)
			{
				GetComponent<ParticleSystem>().Stop(true);
				CFX_Demo_Translate tr = gameObject.GetComponent<CFX_Demo_Translate>();
				if (tr != null)
				{
					tr.enabled = false;
				}
			}
		}
	}
}
