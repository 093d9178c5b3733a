/*
 * Each time this mask is enabled it sets the UI manager's openWindow to -2, which matches no
 * Escape branch, then after _leftTime seconds restores the saved value unless another window was
 * set meanwhile, and deactivates itself.
 */
using UnityEngine;
using System.Collections;

public class TouchMaskManager : MonoBehaviour {

	public float _leftTime;

	private WaitForSeconds falseDelay;

	public UIManager _uiManager;

	void Awake () 
	{
		falseDelay = new WaitForSeconds(_leftTime);
	}

	private int openWindow;

	void OnEnable()
	{
		openWindow = _uiManager.openWindow;
		_uiManager.openWindow = -2;

		StopCoroutine("Disable");
		StartCoroutine("Disable");
	}

	private IEnumerator Disable()
	{
		yield return falseDelay;

		if(_uiManager.openWindow == -2)
		{
			_uiManager.openWindow = openWindow;
		}

		gameObject.SetActive(false);
	}
}
