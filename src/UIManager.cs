using UnityEngine;
using UnityEngine.UI;
using System.Collections;

using System;

public class UIManager : MonoBehaviour {

	public GameManager _gameManager;

	public Camera _camera;

	public CanvasScaler[] _canvasScaler;


	public Button blockResetButton;


	public Animator backAniomator;


	public GameObject touchMask;


	public RectTransform shareImage;


	private WaitForSeconds openWindowSetDealy = new WaitForSeconds(0.8f);
	public int openWindow = -1; // none : -1, stageStart : 0, game : 1, game pause : 2, game over : 3

	public float screenSizeValue;

	private float uiPosValue;
	public RectTransform topBox;
	public RectTransform joysticBox;

	public GameObject quitWindow;

	public Button shopButton;


	public Button pauseButton, pauseWindowCloseButton, gameOverBackButton;
	public Button quitWindowBackButton;
	public Button optionBackButton, hammerBackButton, rotateBackButton, shopBackButton, 
	themeBackButton, giftWindowBack, stageWindowBackButton, stageClearBackButton, rateWindowBackButton, giftCheckButton,
	languageBackButton, permissionBackButton;

	private int delayOpenWindow;

	private Color alpaControl = new Color(0, 0, 0, 0.02f);

	public GAui[] startGaui, gameGaui, gameOverGaui, pauseGaui, clearGaui;


	public Image logoImage, startLogo;


	public GameObject[] googlePlayButton;
	public GameObject[] gameCenterButton;

	public Button blockCenterSetButton;
	

	void Start () 
	{
		float width = Screen.width;
		float height = Screen.height;
		screenSizeValue = height / width;

		
		if(screenSizeValue > 1.7778f)
		{
			for(int i = 0; i < _canvasScaler.Length; i++)
			{
				_canvasScaler[i].matchWidthOrHeight = 0;
			}

			_camera.orthographicSize = (height / width) * 90f / 32f + 0.4f;
			shareImage.sizeDelta = shareImage.sizeDelta + Vector2.up * (((height / width) - 1.77f) * 125);

			if(screenSizeValue > 1.9f)
			{
				uiPosValue = screenSizeValue - 1.9f;

				topBox.localPosition = topBox.localPosition - Vector3.up * 400f * uiPosValue;
				joysticBox.localPosition = joysticBox.localPosition + Vector3.up * 400f * uiPosValue;
			}
		}

		_gameManager._cameraControl.FirstSet();

		OptionSet();

		StartCoroutine("FadeIn");
	}



	
	void Update () 
	{
		float width = Screen.width;
		float height = Screen.height;
		screenSizeValue = height / width;

		if(Input.GetKeyDown(KeyCode.Escape)) 
		{
			if(openWindow == 0)
			{
				openWindow = 4;
				quitWindow.SetActive(true);
				_gameManager.ClickSoundPlay();
			}
			else if(openWindow == 1)
			{
				pauseButton.onClick.Invoke();
			}
			else if(openWindow == 2)
			{
				pauseWindowCloseButton.onClick.Invoke();
			}
			else if(openWindow == 3)
			{
				gameOverBackButton.onClick.Invoke();
			}
			else if(openWindow == 4)
			{
				quitWindowBackButton.onClick.Invoke();
			}
			else if(openWindow == 5)
			{
				optionBackButton.onClick.Invoke();
			}
			else if(openWindow == 6)
			{
				hammerBackButton.onClick.Invoke();
			}
			else if(openWindow == 7)
			{
				rotateBackButton.onClick.Invoke();
			}
			else if(openWindow == 8)
			{
				shopBackButton.onClick.Invoke();
			}
			else if(openWindow == 9)
			{
				themeBackButton.onClick.Invoke();
			}
			else if(openWindow == 10)
			{
				giftWindowBack.onClick.Invoke();
			}
			else if(openWindow == 11)
			{
				stageWindowBackButton.onClick.Invoke();
			}
			else if(openWindow == 12)
			{
				stageClearBackButton.onClick.Invoke();
			}
			else if(openWindow == 13)
			{
				rateWindowBackButton.onClick.Invoke();
			}
			else if(openWindow == 14)
			{
				giftCheckButton.onClick.Invoke();
			}
			else if(openWindow == 15)
			{
				languageBackButton.onClick.Invoke();
			}
			else if(openWindow == 16)
			{
				permissionBackButton.onClick.Invoke();
			}
		}
	}


	public void OpenWindowSet(int num)
	{
		StopCoroutine("OpenWindowDelaySetCoroutine");

		openWindow = num;
	}



	public void OpenWindowDelaySet(int num)
	{
		StopCoroutine("OpenWindowDelaySetCoroutine");

		delayOpenWindow = num;
		StartCoroutine("OpenWindowDelaySetCoroutine");
	}

	

	private IEnumerator OpenWindowDelaySetCoroutine()
	{
		TouchMaskOn();
		openWindow = -1;
		yield return openWindowSetDealy;
		openWindow = delayOpenWindow;
	}



	public void TouchMaskOn()
	{
		touchMask.SetActive(false);
		touchMask.SetActive(true);
	}


	private IEnumerator FadeIn()
	{
		startLogo.gameObject.SetActive(true);

		_gameManager._googlePlayManager.StartGooglePlayActivate();

		for(int i = 0; i < googlePlayButton.Length; i++)
		{
			googlePlayButton[i].SetActive(true);
		}

		for(int i = 0; i < gameCenterButton.Length; i++)
		{
			gameCenterButton[i].SetActive(false);
		}

		WaitForSecondsRealtime delay = new WaitForSecondsRealtime(0.01f);

		_gameManager._heyzapManager.HeyzapStart();

		FadeOut();

		yield return null;
	}









	public void FadeOut()
	{
		StartCoroutine("FadeOutCoroutine");
	}

	private IEnumerator FadeOutCoroutine()
	{
		if(CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("TUTORIAL", 0) == 0)
		{
			CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("TUTORIAL", 1);

			for(int i = 0; i < startGaui.Length; i++)
			{
				startGaui[i].gameObject.SetActive(true);
			}

			_gameManager._stageManager.StageModeStart(1);
		}
		else if(CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetBool("SAVE", false))
		{
			for(int i = 0; i < startGaui.Length; i++)
			{
				startGaui[i].gameObject.SetActive(true);
			}

			_gameManager.save = true;
			_gameManager.GameStart();
		}
		else
		{
			for(int i = 0; i < startGaui.Length; i++)
			{
				startGaui[i].gameObject.SetActive(true);
				startGaui[i].MoveIn();
			}
		}

		WaitForSecondsRealtime delay = new WaitForSecondsRealtime(0.01f);

		_gameManager._cameraControl.ZoomOut();
		_gameManager.ColorSet();

		for(int i = 0; i < 50; i++)
		{
			logoImage.color -= alpaControl;
			startLogo.color -= alpaControl;

			yield return delay;
		}

		System.GC.Collect();
		yield return new WaitForSecondsRealtime(0.25f);
		logoImage.gameObject.SetActive(false);
		startLogo.gameObject.SetActive(false);

		_gameManager.GridNumSet();

		if(!_gameManager.gameStart)
			OpenWindowSet(0);

		blockResetButton.onClick.Invoke();
	}








	private void OnApplicationPause(bool state)
	{
		if(state)
		{
			if(openWindow == 1 || openWindow == 2)
			{
				if(_gameManager.gameMode == 0)
				{
					CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetBool("SAVE", true);
				}

				if(openWindow == 1)
				{
					pauseButton.onClick.Invoke();
				}
			}
			else
			{
				CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetBool("SAVE", false);
			}

		}
	}









	public void SoundOnOff()
	{
		if(CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("SOUND_ON", 1) == 1)
		{
			CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("SOUND_ON", 0);
			OptionSet();
		}
		else
		{
			CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("SOUND_ON", 1);
			OptionSet();
			_gameManager.ClickSoundPlay();
		}
	}


	private int soundOn;
	public GameObject[] soundOnOff;
	public AudioSource[] soundSource;

	public NativeShareManager _nativeShareManager;


	public void Share()
	{
		AndroidRuntimePermissions.Permission result = AndroidRuntimePermissions.CheckPermission("android.permission.WRITE_EXTERNAL_STORAGE");
        if (result == AndroidRuntimePermissions.Permission.Granted)
        {
        	_nativeShareManager.SSShare();
        }
        else
        {
        	permissionWindow.SetActive(true);
              PreviousOpenWindowSave();
              OpenWindowSet(16);
        }
	}


	public GameObject permissionWindow;


	private void OptionSet()
	{
		soundOn = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("SOUND_ON", 1);

		if(soundOn == 1)
		{
			soundOnOff[0].SetActive(true);
			soundOnOff[1].SetActive(false);
			_gameManager._audioSource.mute = false;

			for(int i = 0; i < soundSource.Length; i++)
			{
				soundSource[i].mute = false;
			}
		}
		else
		{
			soundOnOff[0].SetActive(false);
			soundOnOff[1].SetActive(true);
			_gameManager._audioSource.mute = true;

			for(int i = 0; i < soundSource.Length; i++)
			{
				soundSource[i].mute = true;
			}
		}

		
	}



	public void ThemeSet(int num)
	{
		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("THEME_NUM", num);
		_gameManager.ColorSet();

		for(int i = 0; i < _gameManager._gridControl.Length; i++)
		{
			_gameManager._gridControl[i]._cubeControl.ColorSet();
		}
	}




	private int previousOpenWindow;

	public void PreviousOpenWindowSave()
	{
		previousOpenWindow = openWindow;
	}

	public void PreviousOpenWindowLoad()
	{
		openWindow = previousOpenWindow;
	}
	

	
	public GameObject rateWindow;

	private string iosVersion;

	public void RateWindowOpen()
	{
		if(CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("RATE_COUNT", 0) == 11)
		{
			PreviousOpenWindowSave();

			rateWindow.SetActive(true);
			openWindow = 13;
		}

		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("RATE_COUNT", CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("RATE_COUNT", 0) + 1);
	}






	public void TimeReset()
	{
		Time.timeScale = 1f;
	}




	public void ReviewURLOpen()
	{
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.tencube");
	}




	public void SendEmail()
	{
		Application.OpenURL("mailto:support@publisher.example");
	}




	public void OpenFaceBook()
	{
		Application.OpenURL("https://www.facebook.com/ExamplePublisherPage");
	}



	public void OpenWeibo()
	{
		Application.OpenURL("http://weibo.com/examplepublisherpage");
	}




	public void OpenLevelOne()
	{
		Application.OpenURL("https://play.google.com/store/apps/dev?id=DEVELOPER_ID");
	}




	public void OpenPurchaseCancelRule()
	{
		Application.OpenURL("http://www.distributor.example/refundkr.html");
	}




	public void QuitGame()
	{
		#if UNITY_EDITOR
		UnityEditor.EditorApplication.isPlaying = false;
		#else
		Application.Quit();
		#endif
	}


	public void OpenPrivacyPolicyLink()
	{
		Application.OpenURL("http://games.publisher.example/en/PrivacyPolicy.html");
	}

	public void OpenTermsOfService()
	{
		Application.OpenURL("http://games.publisher.example/en/TermsOfService.html");
	}

	public void OpenADChoies()
	{
		Application.OpenURL("http://games.publisher.example/en/AdvertisingChoices.html");
	}
}
