/*
 * Activates logo 0 for Simplified or Traditional Chinese system languages and logo 1 otherwise,
 * then after one scaled second loads the "Game" scene.
 */
using UnityEngine;
using System.Collections;

public class StartSceneObject : MonoBehaviour {

	public GameObject[] logo;

	void Start () 
	{
		if(Application.systemLanguage.ToString() == "ChineseSimplified")
		{
			logo[0].SetActive(true);
		}
		else if(Application.systemLanguage.ToString() == "ChineseTraditional")
		{
			logo[0].SetActive(true);
		}
		else
		{
			logo[1].SetActive(true);
		}

		StartCoroutine(StartGame());
	}


	private IEnumerator StartGame()
	{
		yield return new WaitForSeconds(1f);

		UnityEngine.SceneManagement.SceneManager.LoadScene("Game");
	}
}
