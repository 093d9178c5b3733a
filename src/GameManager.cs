/*
 * Runs a 10-by-10 block-placement puzzle scene. Awake builds one object per cell in several pools
 * and starts a one-second ticker. Button events then drive the game: GameStart runs the intro, a
 * placement calls BlockDown, NextTurn refills pieces and runs LineClearCheck, and that path ends
 * in GameOverCheck and BlockRevertSave. Every per-cell pool is filled in gridTransform order, so
 * pool index i and _gridControl[i] name the same cell. The score is stored offset by 123 and shown
 * as score minus 123. Item stocks, best score, theme and stage progress persist through
 * ObscuredPrefs, and FixedUpdate recolors the UI each step from a gradient sampled at a background
 * animator's height.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine.Events;


public class GameManager : MonoBehaviour
{
	/// <summary>
	/// Allocates the two gradients and their key buffers before GradientColorSet writes into them.
	/// It builds every per-cell pool before any other method indexes them, requests 60 frames per
	/// second, and starts the once-a-second ticker last.
	/// </summary>
	private void Awake()
	{
		g = new Gradient();
		colorMask_g = new Gradient();
		gck = new GradientColorKey[8];
		gak = new GradientAlphaKey[2];
		Application.targetFrameRate = 60;
		CreateCube();
		CreateCubeReview();
		CreateHammerReview();
		CreateStageCube();
		CreateGuideReview();
		CreateGridChecker();
		CreateExplodeEffect();

		GradientColorSet();

		ThemaOpenCheck();

		StartCoroutine("LateUpdateCoroutine");
	}

	public Color[] cubeColor;
	public GameObject cubePrefab;
	public GameObject cubeReviewPrefab;
	public GameObject gridCheckerPrefab;
	public GameObject cubeShadowPrefab;
	public GameObject explodeEffectPrefab;
	public GameObject hammerReviewPrefab;
	public GameObject stageCubePrefab;
	public GameObject guideReviewPrefab;
	public Transform[] gridTransform;
	public GridControl[] _gridControl;
	public GridControl selectedGridControl;
	public GridControl cubeOffGridControl;
	public Color cubeReviewColor;
	public Color cubeShadowColor;
	public Transform objectBox;
	public UIManager _uiManager;
	public CameraControl _cameraControl;
	public SaveManager _saveManager;
	public UniShare _uniShare;
	public StageManager _stageManager;
	public AudioSource _audioSource;
	public TORVONO.FlurryManager _flurryManager;
	public AppsFlyerManager _appsFlyerManager;
	public HeyzapManager _heyzapManager;
	public GooglePlayManager _googlePlayManager;
	public GameCenterControl _gameCenterControl;
	public int stageNum;
	public Color stageBlockColor;

	private WaitForSeconds lateUpdateDelay = new WaitForSeconds(1f);
	private int giftTimeCount;

	/// <summary>
	/// Loops until the object stops, once per second, so giftTimeCount roughly counts seconds since
	/// the last gift. BlockDown compares that count with 200, and ZeroTouchCheck runs at the same
	/// rate.
	/// </summary>
	IEnumerator LateUpdateCoroutine()
	{
		while (true)
		{
			yield return lateUpdateDelay;
			giftTimeCount++;
			ZeroTouchCheck();
		}
	}

	/// <summary>
	/// Clears a leftover drag state once a second. If no finger is on the screen but joystickMask
	/// is still active, the block-back button's click handlers run and the mask is hidden.
	/// </summary>
	private void ZeroTouchCheck()
	{
		if (Input.touchCount == 0 && joystickMask.activeSelf)
		{
			BlockBackButton.onClick.Invoke();
			joystickMask.SetActive(false);
		}
	}

#region 그라디언트

	public SpriteRenderer[] gridBase;
	public SpriteRenderer[] colorChangeSprite_1;
	public SpriteRenderer[] colorChangeSprite_2;

	/// <summary>
	/// Opaque gradient built from backGradientColor. FixedUpdate samples it for the grid, joystick,
	/// button and confetti colors.
	/// </summary>
	public Gradient g;

	/// <summary>
	/// Uses the same color keys as g but with alpha 0.15 at both ends; only the color mask image
	/// reads it.
	/// </summary>
	private Gradient colorMask_g;

	/// <summary>
	/// Eight color keys shared by both gradients. backGradientColor must not hold more than eight
	/// colors, because GradientColorSet writes one key per color.
	/// </summary>
	private GradientColorKey[] gck;
	private GradientAlphaKey[] gak;

	public Color[] backGradientColor;
	public Color[] backGradientColor_0;
	public Color[] backGradientColor_1;
	public Color[] backGradientColor_2;
	public Color[] backGradientColor_3;
	public Color[] backGradientColor_4;
	public Color[] backGradientColor_5;
	public Color[] backGradientColor_6;

	/// <summary>
	/// Spreads the background colors evenly over 0..1: key i sits at time i/7, so key 0 is at 0,
	/// key 3 near 0.43 and key 7 at 1. The color keys are applied twice, first with full alpha to g
	/// and then, after gak is rewritten, with alpha 0.15 to colorMask_g. ColorSet calls this again
	/// after swapping backGradientColor, so both gradients follow the theme.
	/// </summary>
	private void GradientColorSet()
	{
		for (int i = 0;i < backGradientColor.Length;i++)
		{
			gck[i].color = backGradientColor[i];
			gck[i].time = i / 7f;
		}

		gak[0].alpha = 1f;
		gak[0].time = 0f;
		gak[1].alpha = 1f;
		gak[1].time = 1f;

		g.SetKeys(gck,gak);

		gak[0].alpha = 0.15f;
		gak[0].time = 0f;
		gak[1].alpha = 0.15f;
		gak[1].time = 1f;

		colorMask_g.SetKeys(gck, gak);
	}

	public Transform backAnimator;
	public Image[] joystickBaseColorImage;
	public Text[] joystickBaseColorText;
	public Outline[] joystickBaseColorOutLine;
	public MoveBlockControl[] _moveBlockControl;
	private float gradientValue;
	private float joysticGradientValue;
	public Image colorMask;

	/// <summary>
	/// Drives every theme-colored element from one number, the background animator's local height
	/// divided by 50. Each group samples g at that value plus a fixed offset (0.175, 0.04 or 0.4).
	/// When the shifted value would pass 1, the group reads value minus (1 minus offset) instead,
	/// so sampling wraps to the start of the gradient rather than sticking at its end color.
	/// </summary>
	private void FixedUpdate()
	{
		// Example: a local y of 45 gives 0.9, and 0.9 − 0.825 = 0.075 is positive, so joystick
		// colors read g at 0.075. At y = 30 (0.6) the difference is negative, so they read 0.6 +
		// 0.175 = 0.775.
		gradientValue = backAnimator.localPosition.y / 50f;
		joysticGradientValue = gradientValue - 0.825f;

		for (int i = 0;i < gridBase.Length;i++)
		{
			gridBase[i].color = g.Evaluate(gradientValue);
		}

		if (joysticGradientValue > 0f)
		{
			for (int i = 0; i < joystickBaseColorImage.Length; i++)
			{
				joystickBaseColorImage[i].color = g.Evaluate(joysticGradientValue);
			}

			for (int i = 0;i < joystickBaseColorText.Length;i++)
			{
				joystickBaseColorText[i].color = g.Evaluate(joysticGradientValue);
			}

			for (int i = 0;i < joystickBaseColorOutLine.Length;i++)
			{
				joystickBaseColorOutLine[i].effectColor = g.Evaluate(joysticGradientValue);
			}

			for (int i = 0; i < colorChangeSprite_1.Length; i++)
			{
				colorChangeSprite_1[i].color = g.Evaluate(joysticGradientValue);
			}
		}
		else
		{
			for (int i = 0; i < joystickBaseColorImage.Length; i++)
			{
				joystickBaseColorImage[i].color = g.Evaluate(gradientValue + 0.175f);
			}

			for (int i = 0; i < joystickBaseColorText.Length; i++)
			{
				joystickBaseColorText[i].color = g.Evaluate(gradientValue + 0.175f);
			}

			for (int i = 0; i < joystickBaseColorOutLine.Length; i++)
			{
				joystickBaseColorOutLine[i].effectColor = g.Evaluate(gradientValue + 0.175f);
			}

			for (int i = 0; i < colorChangeSprite_1.Length; i++)
			{
				colorChangeSprite_1[i].color = g.Evaluate(gradientValue + 0.175f);
			}
		}

		// The color mask uses the translucent gradient at the unshifted value.
		colorMask.color = colorMask_g.Evaluate(gradientValue);

		// Same wrap with a 0.04 offset for the center buttons and their text: above 0.96 they read
		// gradientValue − 0.96.
		joysticGradientValue = gradientValue - 0.96f;

		if (joysticGradientValue > 0f)
		{
			for (int i = 0;i < centerButton.Length;i++)
			{
				centerButton[i].color = g.Evaluate(joysticGradientValue);
			}

			for (int i = 0; i < centerColorText.Length; i++)
			{
				centerColorText[i].color = g.Evaluate(joysticGradientValue);
			}
		}
		else
		{
			for (int i = 0; i < centerButton.Length; i++)
			{
				centerButton[i].color = g.Evaluate(gradientValue + 0.04f);
			}

			for (int i = 0; i < centerColorText.Length; i++)
			{
				centerColorText[i].color = g.Evaluate(gradientValue + 0.04f);
			}
		}

		// Same wrap with a 0.4 offset for confetti start colors and the second sprite group: above
		// 0.6 they read gradientValue − 0.6.
		joysticGradientValue = gradientValue - 0.6f;

		if (joysticGradientValue > 0f)
		{
			for (int i = 0; i < confettiEffect.Length; i++)
			{
				confettiEffect[i].startColor = g.Evaluate(joysticGradientValue);
			}

			for (int i = 0; i < colorChangeSprite_2.Length; i++)
			{
				colorChangeSprite_2[i].color = g.Evaluate(joysticGradientValue);
			}
		}
		else
		{
			for (int i = 0; i < confettiEffect.Length; i++)
			{
				confettiEffect[i].startColor = g.Evaluate(gradientValue + 0.4f);
			}

			for (int i = 0; i < colorChangeSprite_2.Length; i++)
			{
				colorChangeSprite_2[i].color = g.Evaluate(gradientValue + 0.4f);
			}
		}
	}

#endregion

#region 큐브 생성


	
	public Image[] centerButton;
	public Text[] centerColorText;
	public ParticleSystem[] confettiEffect;
	public SpriteRenderer[] stageCubeSpriteRenderer;


	/// <summary>
	/// Creates one hidden cube per grid cell at the cell's origin. cubeNum records the cell index,
	/// and the cube is stored both in cubePool and on the cell. _gridControl must be at least as
	/// long as gridTransform.
	/// </summary>
	private void CreateCube()
	{
		for (int i = 0; i < gridTransform.Length; i++)
		{
			GameObject cube = Instantiate(cubePrefab);
			cube.name = "Cube_" + i.ToString();
			cube.transform.SetParent(gridTransform[i]);
			cube.transform.localPosition = Vector2.zero;
			_gridControl[i]._cubeControl = cube.GetComponent<CubeControl>();
			_gridControl[i]._cubeControl.cubeNum = i;
			_gridControl[i]._cubeControl.SpriteSet();
			cube.SetActive(false);
			cubePool.Add(cube);
			_gridControl[i].cube = cube;
		}
	}

	/// <summary>
	/// Same per-cell layout for the placement preview objects. SpriteSet runs while the object is
	/// still active, and the object is hidden afterwards.
	/// </summary>
	private void CreateCubeReview()
	{
		for (int i = 0;i < gridTransform.Length;i++)
		{
			GameObject cubeReview = Instantiate(cubeReviewPrefab);
			cubeReview.name = "CubeReview_" + i.ToString();
			cubeReview.transform.SetParent(gridTransform[i]);
			cubeReview.transform.localPosition = Vector2.zero;
			_gridControl[i]._cubeReviewControl = cubeReview.GetComponent<CubeReviewControl>();
			_gridControl[i]._cubeReviewControl.cubeNum = i;
			_gridControl[i]._cubeReviewControl.SpriteSet();
			_gridControl[i].cubeReview = cubeReview;
			cubeReviewPool.Add(cubeReview);
			cubeReview.SetActive(false);
		}
	}

	/// <summary>
	/// Hammer previews are only pooled, not linked to a cell. HammerReviewCoroutine and
	/// HammerCoroutine reach them by cell index, which works because they are appended in cell
	/// order.
	/// </summary>
	private void CreateHammerReview()
	{
		for (int i = 0; i < gridTransform.Length; i++)
		{
			GameObject hammerReview = Instantiate(hammerReviewPrefab);
			hammerReview.name = "hammerReview_" + i.ToString();
			hammerReview.transform.SetParent(gridTransform[i]);
			hammerReview.transform.localPosition = Vector2.zero;
			hammerReviewPool.Add(hammerReview);
			hammerReview.SetActive(false);
		}
	}

	/// <summary>
	/// Static lists, so they are shared by every GameManager instance and live as long as the
	/// class. Each Create method appends one entry per cell in gridTransform order, which is what
	/// lets the other methods index them by cell number.
	/// </summary>
	public static List<GameObject> cubePool = new List<GameObject>();
	public static List<GameObject> cubeReviewPool = new List<GameObject>();
	public static List<GameObject> hammerReviewPool = new List<GameObject>();

	/// <summary>
	/// Stage cubes get a sorting order of four per cell index, so cell 10 draws at 40, above every
	/// lower-numbered cell. Each renderer is cached in stageCubeSpriteRenderer, which must already
	/// be sized to the cell count, so ColorSet can tint it.
	/// </summary>
	private void CreateStageCube()
	{
		for (int i = 0; i < gridTransform.Length; i++)
		{
			GameObject stageCube = Instantiate(stageCubePrefab);
			stageCube.name = "stageCube_" + i.ToString();
			stageCube.transform.SetParent(gridTransform[i]);
			stageCube.transform.localPosition = Vector2.zero;
			stageCubePool.Add(stageCube);
			stageCube.SetActive(false);
			stageCubeSpriteRenderer[i] = stageCube.GetComponentInChildren<SpriteRenderer>();
			stageCubeSpriteRenderer[i].sortingOrder = i * 4;
			_gridControl[i].stageCube = stageCube;
		}
	}

	public static List<GameObject> stageCubePool = new List<GameObject>();

	/// <summary>
	/// Guide previews are stored on their cell together with their renderer. GuideClear hides all
	/// of them through the cell references.
	/// </summary>
	private void CreateGuideReview()
	{
		for (int i = 0;i < gridTransform.Length;i++)
		{
			GameObject guideReview = Instantiate(guideReviewPrefab);
			guideReview.name = "guideReview_" + i.ToString();
			guideReview.transform.SetParent(gridTransform[i]);
			guideReview.transform.localPosition = Vector2.zero;
			_gridControl[i].guideReview = guideReview;
			_gridControl[i].guideReviewSpriteRenderer = guideReview.GetComponentInChildren<SpriteRenderer>();
			guideReview.SetActive(false);
		}
	}

	/// <summary>
	/// Grid checkers stay active and are not pooled. Each one is linked to the GridControl of the
	/// cell it sits on.
	/// </summary>
	private void CreateGridChecker()
	{
		for (int i = 0; i < gridTransform.Length; i++)
		{
			GameObject gridChecker = Instantiate(gridCheckerPrefab);
			gridChecker.transform.SetParent(gridTransform[i]);
			gridChecker.transform.localPosition = Vector2.zero;
			gridChecker.GetComponent<GridChecker>()._gridControl = _gridControl[i];
			gridChecker.SetActive(true);
		}
	}

	public static List<GameObject> explodeEffectPool = new List<GameObject>();
	public static List<EffectManager> explodeEffectManagerPool = new List<EffectManager>();

	/// <summary>
	/// Creates a fixed pool of 100 explode effects under objectBox, independent of the cell count.
	/// The object and its EffectManager are appended in the same step, so both lists share indices.
	/// </summary>
	private void CreateExplodeEffect()
	{
		for (int i = 0;i < 100;i++)
		{
			GameObject explodeEffect = Instantiate(explodeEffectPrefab);
			explodeEffect.name = "ExplodeEffect_" + i.ToString();
			explodeEffect.SetActive(false);
			explodeEffect.transform.SetParent(objectBox);
			explodeEffectPool.Add(explodeEffect);
			explodeEffectManagerPool.Add(explodeEffect.GetComponent<EffectManager>());
		}
	}

#endregion

#region 게임 메소드

	//Button Event
	private bool nextStage;

	/// <summary>
	/// Only raises a flag. GameStartCoroutine consumes it in story mode by advancing stageNum once
	/// and then clearing it.
	/// </summary>
	public void NextStage()
	{
		nextStage = true;
	}

	//Button Event
	public void GameStart()
	{
		// GameStart button handler: it hides the game-over mask and the start UI and marks the run
		// started before the intro plays. The rest is handed to GameStartCoroutine.
		gameOverJoystickMask.SetActive(false);
		_uiManager.OpenWindowSet(-1);
		gameStart = true;
		joystickMask.SetActive(false);
		for (int i = 0; i < _uiManager.startGaui.Length; i++)
		{
			_uiManager.startGaui[i].MoveOut();
		}
		StartCoroutine("GameStartCoroutine");
	}

	public bool gameStart;
	public bool save;
	private WaitForSeconds gameStartDelay_0 = new WaitForSeconds(0.01f);
	private WaitForSeconds gameStartDelay_1 = new WaitForSeconds(0.4f);

	public Animator gridMoveAnimator;
	public Transform gridPos;
	private Vector3 gridMoveValue_0 = new Vector3(0f, 0.3f, 0f);
	public GAui levelGaui;
	public GameObject joystickMask;
	public GridControl outLineGrid;

	/// <summary>
	/// Sequences the start of a run. It lowers the grid, waits 0.4 s and calls Reset, then
	/// positions the grid by mode: height 1.2 for endless, 2 for story. In story mode it builds the
	/// stage's blocks, shows the level banner for 1.2 s (three 0.4 s waits), slides it out and
	/// waits another 0.4 s. Both modes then recenter the joysticks, raise the grid, show the game
	/// UI, open window 1 and zoom in.
	/// </summary>
	IEnumerator GameStartCoroutine()
	{
		gridMoveAnimator.SetBool("Down",true);
		yield return gameStartDelay_1;
		Reset();	
		if (gameMode == 0) //endless
		{
			gridPos.position = Vector2.up * 1.2f;
			// Tells the two tracking managers that an endless run started; story mode reports the
			// stage number instead.
			_flurryManager.EndlessModeStart();
			_appsFlyerManager.EndlessModeStart();
		}
		else if (gameMode == 1) //story
		{
			gridPos.position = Vector2.up * 2f;
			// A pending NextStage press advances exactly one stage and is consumed here. Starting
			// again without that press replays the same stageNum.
			if (nextStage)
			{
				nextStage = false;
				stageNum++;
			}
			// Stage 1 shows the tutorial block, which Reset and StageFailCheck hide again.
			if (stageNum == 1)
			{
				_stageManager.tutorialBlock.SetActive(true);
			}
			_flurryManager.StartStageCheck(stageNum);
			_appsFlyerManager.StartStageCheck(stageNum);
			_stageManager.StageNumSet();
			_stageManager.MakeStageBlock(stageNum);
			levelGaui.gameObject.SetActive(true);
			levelGaui.MoveIn();
			StageStartSoundPlay();
			yield return gameStartDelay_1;
			yield return gameStartDelay_1;
			yield return gameStartDelay_1;
			levelGaui.MoveOut();
			yield return gameStartDelay_1;
		}

		// A pending save is loaded after Reset, so the loaded board replaces the fresh one. The
		// mode is then forced to 0 (endless) and the flag cleared so the load happens once.
		if (save)
		{
			_saveManager.LoadGame();
			GameModeSet(0);
			save = false;
		}

		// Re-centers each joystick for its current piece id and replays the back-button handlers
		// once per joystick. moveBlockNum must have at least as many entries as
		// joystickMoveCenter.
		for (int i = 0; i < joystickMoveCenter.Length; i++)
		{
			joystickMoveCenter[i].localPosition = moveCenterPos[moveBlockNum[i]];
			baseFalseButton.onClick.Invoke();
		}

		gridMoveAnimator.SetBool("Down", false);
		yield return gameStartDelay_1;
		StartSoundPlay();
		// Endless shows every game UI element. Story starts the loop at index 1, so gameGaui[0]
		// stays hidden.
		if (gameMode == 0) //endless
		{
			for (int i = 0; i < _uiManager.gameGaui.Length; i++)
			{
				_uiManager.gameGaui[i].gameObject.SetActive(true);
				_uiManager.gameGaui[i].MoveIn();
			}
		}
		else //story
		{
			for (int i = 1; i < _uiManager.gameGaui.Length; i++)
			{
				_uiManager.gameGaui[i].gameObject.SetActive(true);
				_uiManager.gameGaui[i].MoveIn();
			}
		}
		_uiManager.OpenWindowDelaySet(1);
		_cameraControl.ZoomIn();
	}

#endregion

#region 리셋,색 세팅

	/// <summary>
	/// Returns the board and run state to a fresh game: three new random pieces, every cell marked
	/// empty with its cube and stage cube hidden, and score 123, shown as 0. It also parks the
	/// selection on outLineGrid, empties the undo history, reloads item labels, restores the revive
	/// allowance and clears guides. gameMode and stageNum are left unchanged.
	/// </summary>
	public void Reset()
	{
		_stageManager.tutorialBlock.SetActive(false);
		for (int i = 0; i < 3; i++)
		{
			RandomBlockMake(i);
		}

		// cubeOn is cleared on every cell before GridNumSet, so each cell refreshes from an empty
		// state.
		for (int i = 0; i < _gridControl.Length; i++)
		{
			_gridControl[i].cubeOn = false;
		}
		for (int i = 0; i < cubePool.Count; i++)
		{
			cubePool[i].SetActive(false);
		}
		for (int i = 0; i < stageCubePool.Count; i++)
		{
			stageCubePool[i].SetActive(false);
		}
		GridNumSet();
		score = 123;
		for (int i = 0; i < scoreLabel.Length; i++)
		{
			scoreLabel[i].text = (score - 123).ToString();
		}
		selectedGridControl = outLineGrid;
		joystickMask.SetActive(false);

		RevertReset();

		ItemCountSet();

		revive = false;
		reviveHammerCount = 0;

		GuideClear();

		// Both hammer masks are shown on an empty board; GameOverCheck hides them once any cube is
		// on the grid.
		hammerMask.SetActive(true);
		hammerLeftMask.SetActive(true);
	}

	private int themeNum;

	public Color[] cubeColor_0;
	public Color[] cubeColor_1;
	public Color[] cubeColor_2;
	public Color[] cubeColor_3;
	public Color[] cubeColor_4;
	public Color[] cubeColor_5;
	public Color[] cubeColor_6;
	public int[] cubeColorNumValue;
	public Sprite[] backSprite;
	public SpriteRenderer[] backSpriteRenderer;
	public GameObject[] themeUseButton;
	public GameObject[] themeCheckButton;
	public Color[] stageCubeColor;
	public SpriteRenderer[] tutorialCube;
	public SpriteRenderer[] tutorialCubeShadow;

	/// <summary>
	/// Applies the saved theme, with 1 as the default. For each of 29 blocks it copies a four-color
	/// group from that theme's palette, chosen through cubeColorNumValue. It also copies the
	/// theme's background colors and tints the tutorial cubes with palette entry 17. Only themes 0
	/// to 6 have a copy branch. Afterwards the backgrounds, gradients, move blocks, theme buttons
	/// and stage cubes are refreshed from themeNum.
	/// </summary>
	public void ColorSet()
	{
		themeNum = ObscuredPrefs.GetInt("THEME_NUM", 1);
		if (themeNum == 0)
		{
			for (int i = 0; i < 29; i++)
			{
				for (int j = 0; j < 4; j++)
				{
					// Example: if cubeColorNumValue[5] is 2, cubeColor[20..23] receive
					// cubeColor_0[8..11].
					cubeColor[(i * 4) + j] = cubeColor_0[(cubeColorNumValue[i] * 4) + j];
				}
			}
			for (int i = 0; i < backGradientColor.Length; i++)
			{
				backGradientColor[i] = backGradientColor_0[i];
			}
			for (int i = 0;i < tutorialCube.Length;i++)
			{
				tutorialCube[i].color = cubeColor_0[17];
				// Color subtraction works per channel, so the shadow keeps the cube's RGB and
				// loses 0.6 of its alpha.
				tutorialCubeShadow[i].color = cubeColor_0[17] - shadowColor;
			}
		}
		else if (themeNum == 1)
		{
			for (int i = 0; i < 29; i++)
			{
				for (int j = 0; j < 4; j++)
				{
					cubeColor[(i * 4) + j] = cubeColor_1[(cubeColorNumValue[i] * 4) + j];
				}
			}
			for (int i = 0; i < backGradientColor.Length; i++)
			{
				backGradientColor[i] = backGradientColor_1[i];
			}
			for (int i = 0; i < tutorialCube.Length; i++)
			{
				tutorialCube[i].color = cubeColor_1[17];
				tutorialCubeShadow[i].color = cubeColor_1[17] - shadowColor;
			}
		}
		else if (themeNum == 2)
		{
			for (int i = 0; i < 29; i++)
			{
				for (int j = 0; j < 4; j++)
				{
					cubeColor[(i * 4) + j] = cubeColor_2[(cubeColorNumValue[i] * 4) + j];
				}
			}
			for (int i = 0; i < backGradientColor.Length; i++)
			{
				backGradientColor[i] = backGradientColor_2[i];
			}
			for (int i = 0; i < tutorialCube.Length; i++)
			{
				tutorialCube[i].color = cubeColor_2[17];
				tutorialCubeShadow[i].color = cubeColor_2[17] - shadowColor;
			}
		}
		else if (themeNum == 3)
		{
			for (int i = 0; i < 29; i++)
			{
				for (int j = 0; j < 4; j++)
				{
					cubeColor[(i * 4) + j] = cubeColor_3[(cubeColorNumValue[i] * 4) + j];
				}
			}
			for (int i = 0; i < backGradientColor.Length; i++)
			{
				backGradientColor[i] = backGradientColor_3[i];
			}
			for (int i = 0; i < tutorialCube.Length; i++)
			{
				tutorialCube[i].color = cubeColor_3[17];
				tutorialCubeShadow[i].color = cubeColor_3[17] - shadowColor;
			}
		}
		else if (themeNum == 4)
		{
			for (int i = 0; i < 29; i++)
			{
				for (int j = 0; j < 4; j++)
				{
					cubeColor[(i * 4) + j] = cubeColor_4[(cubeColorNumValue[i] * 4) + j];
				}
			}
			for (int i = 0; i < backGradientColor.Length; i++)
			{
				backGradientColor[i] = backGradientColor_4[i];
			}
			for (int i = 0; i < tutorialCube.Length; i++)
			{
				tutorialCube[i].color = cubeColor_4[17];
				tutorialCubeShadow[i].color = cubeColor_4[17] - shadowColor;
			}
		}
		else if (themeNum == 5)
		{
			for (int i = 0; i < 29; i++)
			{
				for (int j = 0; j < 4; j++)
				{
					cubeColor[(i * 4) + j] = cubeColor_5[(cubeColorNumValue[i] * 4) + j];
				}
			}
			for (int i = 0; i < backGradientColor.Length; i++)
			{
				backGradientColor[i] = backGradientColor_5[i];
			}
			for (int i = 0; i < tutorialCube.Length; i++)
			{
				tutorialCube[i].color = cubeColor_5[17];
				tutorialCubeShadow[i].color = cubeColor_5[17] - shadowColor;
			}
		}
		else if (themeNum == 6)
		{
			for (int i = 0; i < 29; i++)
			{
				for (int j = 0; j < 4; j++)
				{
					cubeColor[(i * 4) + j] = cubeColor_6[(cubeColorNumValue[i] * 4) + j];
				}
			}
			for (int i = 0; i < backGradientColor.Length; i++)
			{
				backGradientColor[i] = backGradientColor_6[i];
			}
			for (int i = 0; i < tutorialCube.Length; i++)
			{
				tutorialCube[i].color = cubeColor_6[17];
				tutorialCubeShadow[i].color = cubeColor_6[17] - shadowColor;
			}
		}

		for (int i = 0; i < backSpriteRenderer.Length; i++)
		{
			backSpriteRenderer[i].sprite = backSprite[themeNum];
		}

		// Slot 0 of each block's four colors is overwritten with the average of slots 2 and 3,
		// whatever the theme put there.
		for (int i = 0; i < 29; i++)
		{
			cubeColor[(i * 4)] = (cubeColor[(i * 4) + 2] + cubeColor[(i * 4) + 3]) / 2f;
		}

		// Rebuilds both gradients from the new background colors; FixedUpdate picks them up on its
		// next step.
		GradientColorSet();

		for (int i = 0;i < _moveBlockControl.Length;i++)
		{
			_moveBlockControl[i].ColorSet();
		}

		for (int i = 0;i < themeUseButton.Length;i++)
		{
			themeUseButton[i].SetActive(true);
		}
		for (int i = 0;i < themeCheckButton.Length;i++)
		{
			themeCheckButton[i].SetActive(false);
		}

		// Stage cube tint is stored in stageBlockColor as well, so later stage cubes can use it.
		for (int i = 0; i < stageCubeSpriteRenderer.Length; i++)
		{
			stageCubeSpriteRenderer[i].color = stageCubeColor[themeNum];
		}
		stageBlockColor = stageCubeColor[themeNum];

		// Only the active theme shows its check mark and hides its use button, after the loops
		// above reset all themes.
		themeCheckButton[themeNum].SetActive(true);
		themeUseButton[themeNum].SetActive(false);
		_stageManager.StageButtomColorSet();
	}

#endregion

#region 아이템 계산 메소드

	/// <summary>
	/// Offset that removes 0.6 alpha and leaves RGB unchanged; it is subtracted from the tutorial
	/// cube color to make its shadow.
	/// </summary>
	private Color shadowColor = new Color(0f, 0f, 0f, 0.6f);

	/// <summary>
	/// In-memory copy of four item stocks, saved under ITEM_COUNT_0..3. Index 0 is spent by Hammer,
	/// 1 by BlockRotate, 2 by BlockReset and 3 by BlockRevert.
	/// </summary>
	private int[] itemCount = new int[4];

	/// <summary>
	/// Stock used for each item when nothing has been saved yet.
	/// </summary>
	private int[] startItemCount = new int[] { 5, 10, 10, 15 };

	public Text[] itemCountLabel;

	public Button[] ItemUseButton;

	public GameObject shopWindowMask;

	/// <summary>
	/// Reloads every stock from prefs, falling back to startItemCount, and writes the labels. The
	/// loop runs over itemCountLabel, so that array must not be longer than four.
	/// </summary>
	public void ItemCountSet()
	{
		for (int i = 0; i < itemCountLabel.Length; i++)
		{
			itemCount[i] = ObscuredPrefs.GetInt("ITEM_COUNT_" + i.ToString(), startItemCount[i]);
			itemCountLabel[i].text = itemCount[i].ToString();
		}
	}

	/// <summary>
	/// Decides on the saved count rather than itemCount. Above zero the item's own button fires; at
	/// zero or below the shop opens.
	/// </summary>
	public void ItemButtonClick(int num)
	{
		if (ObscuredPrefs.GetInt("ITEM_COUNT_" + num.ToString(), startItemCount[num]) > 0)
		{
			ItemUseButton[num].onClick.Invoke();
		}
		else
		{
			_uiManager.shopButton.onClick.Invoke();
		}
	}

	/// <summary>
	/// Reads the saved hammer stock fresh, adds num, saves it and refreshes the labels. It then
	/// closes the shop if the shop is open. ItemPlus_1 to ItemPlus_3 follow the same steps for
	/// their own stock index.
	/// </summary>
	public void ItemPlus_0(int num)
	{
		itemCount[0] = ObscuredPrefs.GetInt("ITEM_COUNT_0", startItemCount[0]);
		itemCount[0] = itemCount[0] + num;
		ObscuredPrefs.SetInt("ITEM_COUNT_0",itemCount[0]);
		ItemCountSet();
		if (shopWindowMask.activeSelf)
		{
			_uiManager.shopBackButton.onClick.Invoke();
		}
	}

	public void ItemPlus_1(int num)
	{
		itemCount[1] = ObscuredPrefs.GetInt("ITEM_COUNT_1", startItemCount[1]);
		itemCount[1] = itemCount[1] + num;
		ObscuredPrefs.SetInt("ITEM_COUNT_1", itemCount[1]);
		ItemCountSet();
		if (shopWindowMask.activeSelf)
		{
			_uiManager.shopBackButton.onClick.Invoke();
		}
	}

	public void ItemPlus_2(int num)
	{
		itemCount[2] = ObscuredPrefs.GetInt("ITEM_COUNT_2", startItemCount[2]);
		itemCount[2] = itemCount[2] + num;
		ObscuredPrefs.SetInt("ITEM_COUNT_2", itemCount[2]);
		ItemCountSet();
		if (shopWindowMask.activeSelf)
		{
			_uiManager.shopBackButton.onClick.Invoke();
		}
	}

	public void ItemPlus_3(int num)
	{
		itemCount[3] = ObscuredPrefs.GetInt("ITEM_COUNT_3", startItemCount[3]);
		itemCount[3] = itemCount[3] + num;
		ObscuredPrefs.SetInt("ITEM_COUNT_3", itemCount[3]);
		ItemCountSet();
		if (shopWindowMask.activeSelf)
		{
			_uiManager.shopBackButton.onClick.Invoke();
		}
	}
	#endregion

	#region 해머 메소드

	WaitForSeconds hammerReviewDelay_0 = new WaitForSeconds(0.02f);
	WaitForSeconds hammerReviewDelay_1 = new WaitForSeconds(0.4f);

	public GameObject[] hammerButtonMask;

	public Animator[] hammerAnimator;

	/// <summary>
	/// Used only to break out of the nested searches in HammerAbleCheck once a band is found
	/// occupied.
	/// </summary>
	private bool hammerAble;

	/// <summary>
	/// Restarts the preview loop on true, so only one instance runs at a time; false just stops it.
	/// </summary>
	public void HammerReview(bool OnOff)  //true = display review,false = display canceled
	{
		if (OnOff == true)
		{
			HammerAbleCheck();
			StopCoroutine("HammerReviewCoroutine");
			StartCoroutine("HammerReviewCoroutine");
		}
		else
		{
			StopCoroutine("HammerReviewCoroutine");
		}
	}

	/// <summary>
	/// Shows hammer option k only when its band of cells holds a cube. Options 0, 1 and 2 cover
	/// cells whose tens digit is 6–9, 3–6 and 0–3; options 3, 4 and 5 cover cells whose units digit
	/// is 0–3, 3–6 and 6–9. Each search stops at the first occupied cell. Example: a single cube at
	/// cell 47 enables option 1 (tens digit 4) and option 5 (units digit 7).
	/// </summary>
	private void HammerAbleCheck()
	{
		for (int j = 0; j < hammerButtonMask.Length; j++)
		{
			hammerButtonMask[j].SetActive(false);
		}
		hammerAble = false;
		for (int i = 0; i < 10; i++)
		{
			for (int j = 6; j < 10; j++)
			{
				// Index (j * 10) + i fixes the tens digit to j while i walks the units.
				if (_gridControl[(j * 10) + i].cubeOn == true)
				{
					hammerButtonMask[0].SetActive(true);
					hammerAble = true;
					break;
				}
			}
			if (hammerAble == true)
				break;
		}
		hammerAble = false;
		for (int i = 0; i < 10; i++)
		{
			for (int j = 3; j < 7; j++)
			{
				if (_gridControl[(j * 10) + i].cubeOn == true)
				{
					hammerButtonMask[1].SetActive(true);
					hammerAble = true;
					break;
				}
			}
			if (hammerAble == true)
				break;
		}
		hammerAble = false;
		for (int i = 0; i < 10; i++)
		{
			for (int j = 0; j < 4; j++)
			{
				if (_gridControl[(j * 10) + i].cubeOn == true)
				{
					hammerButtonMask[2].SetActive(true);
					hammerAble = true;
					break;
				}
			}
			if (hammerAble == true)
				break;
		}
		hammerAble = false;
		for (int i = 0; i < 10; i++)
		{
			for (int j = 0; j < 4; j++)
			{
				// Index j + 10 * i fixes the units digit to j while i walks the tens.
				if (_gridControl[j + 10 * i].cubeOn == true)
				{
					hammerButtonMask[3].SetActive(true);
					hammerAble = true;
					break;
				}
			}
			if (hammerAble == true)
				break;
		}
		hammerAble = false;
		for (int i = 0; i < 10; i++)
		{
			for (int j = 3; j < 7; j++)
			{
				if (_gridControl[j + 10 * i].cubeOn == true)
				{
					hammerButtonMask[4].SetActive(true);
					hammerAble = true;
					break;
				}
			}
			if (hammerAble == true)
				break;
		}
		hammerAble = false;
		for (int i = 0; i < 10; i++)
		{
			for (int j = 6; j < 10; j++)
			{
				if (_gridControl[j + 10 * i].cubeOn == true)
				{
					hammerButtonMask[5].SetActive(true);
					hammerAble = true;
					break;
				}
			}
			if (hammerAble == true)
				break;
		}
	}

	/// <summary>
	/// Loops until HammerReview stops it. Every 0.4 s it goes through the enabled options in order.
	/// For each one it fires the animator and lights that band's preview objects in ten slices of
	/// four cells, one slice every 0.02 s, then pauses 0.4 s. It only activates objects and never
	/// hides them.
	/// </summary>
	IEnumerator HammerReviewCoroutine()
	{
		while (true)
		{
			yield return hammerReviewDelay_1;

			if (hammerButtonMask[0].activeSelf)
			{
				hammerAnimator[0].SetTrigger("On");
				for (int j = 0; j < 10; j++)
				{
					for (int i = 6; i < 10; i++)
					{
						hammerReviewPool[(i * 10) + j].SetActive(true);
					}
					yield return hammerReviewDelay_0;
				}
				yield return hammerReviewDelay_1;
			}
			if (hammerButtonMask[1].activeSelf)
			{
				hammerAnimator[1].SetTrigger("On");
				for (int j = 0; j < 10; j++)
				{
					for (int i = 3; i < 7; i++)
					{
						hammerReviewPool[(i * 10) + j].SetActive(true);
					}
					yield return hammerReviewDelay_0;
				}
				yield return hammerReviewDelay_1;
			}
			if (hammerButtonMask[2].activeSelf)
			{
				hammerAnimator[2].SetTrigger("On");
				for (int j = 0; j < 10; j++)
				{
					for (int i = 0; i < 4; i++)
					{
						hammerReviewPool[(i * 10) + j].SetActive(true);
					}
					yield return hammerReviewDelay_0;
				}
				yield return hammerReviewDelay_1;
			}
			if (hammerButtonMask[3].activeSelf)
			{
				hammerAnimator[3].SetTrigger("On");
				for (int j = 0; j < 10; j++)
				{
					for (int i = 0; i < 4; i++)
					{
						hammerReviewPool[i + 10 * j].SetActive(true);
					}
					yield return hammerReviewDelay_0;
				}
				yield return hammerReviewDelay_1;
			}
			if (hammerButtonMask[4].activeSelf)
			{
				hammerAnimator[4].SetTrigger("On");
				for (int j = 0; j < 10; j++)
				{
					for (int i = 3; i < 7; i++)
					{
						hammerReviewPool[i + 10 * j].SetActive(true);
					}
					yield return hammerReviewDelay_0;
				}
				yield return hammerReviewDelay_1;
			}
			if (hammerButtonMask[5].activeSelf)
			{
				hammerAnimator[5].SetTrigger("On");
				for (int j = 0; j < 10; j++)
				{
					for (int i = 6; i < 10; i++)
					{
						hammerReviewPool[i + 10 * j].SetActive(true);
					}
					yield return hammerReviewDelay_0;
				}
				yield return hammerReviewDelay_1;
			}
		}

	}

	public void Hammer(int num)
	{
		// Spends one hammer, with no check of the stock here. It then runs the sweep and ten pop
		// sounds side by side. PopSoundCoroutine(-1) skips the line-clear sound and ends with
		// GameOverCheck and BlockRevertSave, so a hammer use is saved as an undo step.
		itemCount[0]--;
		ObscuredPrefs.SetInt("ITEM_COUNT_0", itemCount[0]);
		ItemCountSet();
		StartCoroutine(HammerCoroutine(num));
		StartCoroutine(PopSoundCoroutine(-1));
		GuideClear();
	}

	/// <summary>
	/// Waits 0.02 s, then clears the chosen band one slice of four cells per 0.02 s. Each preview
	/// object is turned off and on again so its enable runs anew, and only occupied cells explode.
	/// Cell numbers are refreshed at the end, even for a num outside 0–5.
	/// </summary>
	IEnumerator HammerCoroutine(int num)
	{
		yield return lineClearDelay;
		if (num == 0)
		{
			for (int j = 0; j < 10; j++)
			{
				for (int i = 6; i < 10; i++)
				{
					hammerReviewPool[(i * 10) + j].SetActive(false);
					hammerReviewPool[(i * 10) + j].SetActive(true);
					if (_gridControl[(i * 10) + j].cubeOn)
					{
						_gridControl[(i * 10) + j].CubeExplode();
					}
				}
				yield return lineClearDelay;
			}
		}
		else if (num == 1)
		{
			for (int j = 0; j < 10; j++)
			{
				for (int i = 3; i < 7; i++)
				{
					hammerReviewPool[(i * 10) + j].SetActive(false);
					hammerReviewPool[(i * 10) + j].SetActive(true);
					if (_gridControl[(i * 10) + j].cubeOn)
					{
						_gridControl[(i * 10) + j].CubeExplode();
					}
				}
				yield return lineClearDelay;
			}
		}
		else if (num == 2)
		{
			for (int j = 0; j < 10; j++)
			{
				for (int i = 0; i < 4; i++)
				{
					hammerReviewPool[(i * 10) + j].SetActive(false);
					hammerReviewPool[(i * 10) + j].SetActive(true);
					if (_gridControl[(i * 10) + j].cubeOn)
					{
						_gridControl[(i * 10) + j].CubeExplode();
					}
				}
				yield return lineClearDelay;
			}
		}
		else if (num == 3)
		{
			for (int j = 0; j < 10; j++)
			{
				for (int i = 0; i < 4; i++)
				{
					hammerReviewPool[i + 10 * j].SetActive(false);
					hammerReviewPool[i + 10 * j].SetActive(true);
					if (_gridControl[i + 10 * j].cubeOn)
					{
						_gridControl[i + 10 * j].CubeExplode();
					}
				}
				yield return lineClearDelay;
			}
		}
		else if (num == 4)
		{
			for (int j = 0; j < 10; j++)
			{
				for (int i = 3; i < 7; i++)
				{
					hammerReviewPool[i + 10 * j].SetActive(false);
					hammerReviewPool[i + 10 * j].SetActive(true);
					if (_gridControl[i + 10 * j].cubeOn)
					{
						_gridControl[i + 10 * j].CubeExplode();
					}
				}
				yield return lineClearDelay;
			}
		}
		else if (num == 5)
		{
			for (int j = 0; j < 10; j++)
			{
				for (int i = 6; i < 10; i++)
				{
					hammerReviewPool[i + 10 * j].SetActive(false);
					hammerReviewPool[i + 10 * j].SetActive(true);
					if (_gridControl[i + 10 * j].cubeOn)
					{
						_gridControl[i + 10 * j].CubeExplode();
					}
				}
				yield return lineClearDelay;
			}
		}
		GridNumSet();
	}

	#endregion
	#region 뒤로가기 & 되돌리기
	public GameObject hammerMask;
	public GameObject hammerLeftMask;
	public GameObject revertButtonMask;
	public GameObject revertButtonCountMask;
	/// <summary>
	/// Five-deep undo history. Slot 0 holds the state after the latest turn and slot 1 the one
	/// before it. A block id of -1 marks an empty slot. Each cell's revertCubeNum is shifted in the
	/// same loops, so index k means the same turn everywhere.
	/// </summary>
	public int[] revertScore = new int[5];
	public int[] revertBlockNum_0 = new int[5];
	public int[] revertBlockNum_1 = new int[5];
	public int[] revertBlockNum_2 = new int[5];

	/// <summary>
	/// Empties the history: score slots become 123, piece slots -1, and every cell resets its own
	/// slots. Both undo masks are shown.
	/// </summary>
	public void RevertReset()
	{
		for (int i = 0; i < revertScore.Length; i++)
		{
			revertScore[i] = 123;
			revertBlockNum_0[i] = -1;
			revertBlockNum_1[i] = -1;
			revertBlockNum_2[i] = -1;
		}
		for (int i = 0; i < _gridControl.Length; i++)
		{
			_gridControl[i].RevertReset();
		}
		revertButtonMask.SetActive(true);
		revertButtonCountMask.SetActive(true);
	}

	/// <summary>
	/// Pushes a snapshot. Slots 0..3 move to 1..4 starting from the top, so no slot is overwritten
	/// before it is copied, and the old slot 4 drops off. Each cell then saves, and slot 0 records
	/// the score and the three pieces. Undo stays masked until slot 1 is filled, i.e. until two
	/// snapshots exist, because undo restores slot 1.
	/// </summary>
	public void BlockRevertSave()
	{
		for (int i = 3; i > -1; i--)
		{
			revertScore[i + 1] = revertScore[i];
			for (int j = 0; j < _gridControl.Length; j++)
			{
				_gridControl[j].revertCubeNum[i + 1] = _gridControl[j].revertCubeNum[i];
			}
			revertBlockNum_0[i + 1] = revertBlockNum_0[i];
			revertBlockNum_1[i + 1] = revertBlockNum_1[i];
			revertBlockNum_2[i + 1] = revertBlockNum_2[i];
		}

		for (int i = 0; i < _gridControl.Length; i++)
		{
			_gridControl[i].RevertSave();
		}

		revertScore[0] = score;
		revertBlockNum_0[0] = moveBlockNum[0];
		revertBlockNum_1[0] = moveBlockNum[1];
		revertBlockNum_2[0] = moveBlockNum[2];
		if (revertBlockNum_0[1] == -1)
		{
			revertButtonMask.SetActive(true);
			revertButtonCountMask.SetActive(true);
		}
		else
		{
			revertButtonMask.SetActive(false);
			revertButtonCountMask.SetActive(false);
		}
	}

	/// <summary>
	/// Restores the state before the latest turn from slot 1, because slot 0 is the current state,
	/// and charges one revert item. Joystick visuals change only for pieces that differ. The cells
	/// revert and refresh, then the history shifts down one slot and slot 4 is emptied, so the
	/// restored state becomes the new slot 0. Example: after turns A, B and C the slots hold C, B,
	/// A; undo restores B and leaves B, A.
	/// </summary>
	public void BlockRevert()
	{
		if (revertBlockNum_0[1] != -1)
		{
			itemCount[3]--;
			ObscuredPrefs.SetInt("ITEM_COUNT_3", itemCount[3]);
			ItemCountSet();
			RevertSoundPlay();
			GuideClear();
			score = revertScore[1];
			for (int i = 0; i < scoreLabel.Length; i++)
			{
				scoreLabel[i].text = (score - 123).ToString();
			}
			if (moveBlockNum[0] != revertBlockNum_0[1])
			{
				for (int i = 0; i < joystickBlock_0.Length; i++)
				{
					joystickBlock_0[i].SetActive(false);
				}
				joystickBlock_0[revertBlockNum_0[1]].SetActive(true);
				joystickMoveBox[0].name = revertBlockNum_0[1].ToString();
			}
			if (moveBlockNum[1] != revertBlockNum_1[1])
			{
				for (int i = 0; i < joystickBlock_1.Length; i++)
				{
					joystickBlock_1[i].SetActive(false);
				}
				joystickBlock_1[revertBlockNum_1[1]].SetActive(true);
				joystickMoveBox[1].name = revertBlockNum_1[1].ToString();
			}
			if (moveBlockNum[2] != revertBlockNum_2[1])
			{
				for (int i = 0; i < joystickBlock_2.Length; i++)
				{
					joystickBlock_2[i].SetActive(false);
				}
				joystickBlock_2[revertBlockNum_2[1]].SetActive(true);
				joystickMoveBox[2].name = revertBlockNum_2[1].ToString();
			}
			moveBlockNum[0] = revertBlockNum_0[1];
			moveBlockNum[1] = revertBlockNum_1[1];
			moveBlockNum[2] = revertBlockNum_2[1];

			for (int j = 0; j < _gridControl.Length; j++)
			{
				_gridControl[j].Revert();
			}

			for (int j = 0; j < _gridControl.Length; j++)
			{
				_gridControl[j].GridNumSet();
			}

			for (int i = 0; i < 4; i++)
			{
				revertScore[i] = revertScore[i + 1];
				for (int j = 0; j < _gridControl.Length; j++)
				{
					_gridControl[j].revertCubeNum[i] = _gridControl[j].revertCubeNum[i + 1];
				}
				revertBlockNum_0[i] = revertBlockNum_0[i + 1];
				revertBlockNum_1[i] = revertBlockNum_1[i + 1];
				revertBlockNum_2[i] = revertBlockNum_2[i + 1];
			}

			revertScore[4] = -1;
			for (int i = 0; i < _gridControl.Length; i++)
			{
				_gridControl[i].revertCubeNum[4] = -1;
			}
			revertBlockNum_0[4] = -1;
			revertBlockNum_1[4] = -1;
			revertBlockNum_2[4] = -1;
			// With only one snapshot left, undo is masked again.
			if (revertBlockNum_0[1] == -1)
			{
				revertButtonMask.SetActive(true);
				revertButtonCountMask.SetActive(true);
			}
			else
			{
				revertButtonMask.SetActive(false);
				revertButtonCountMask.SetActive(false);
			}
		}
		else
		{
			// With fewer than two snapshots only the warning sound plays, and no item is charged.
			WarningSoundPlay();
		}
	}

	#endregion
	#region 블록 새로고침 & 회전

	/// <summary>
	/// Charges one refresh item and draws three new pieces. It then rewrites the pieces in every
	/// filled history slot with the new ones, so a later undo restores the board and score but
	/// keeps the refreshed pieces.
	/// </summary>
	public void BlockReset()
	{
		GuideClear();
		itemCount[2]--;
		ObscuredPrefs.SetInt("ITEM_COUNT_2", itemCount[2]);
		ItemCountSet();
		RefreshSoundPlay();
		for (int i = 0; i < 3; i++)
		{
			RandomBlockMake(i);
		}
		for (int i = 0; i < revertBlockNum_0.Length; i++)
		{
			if (revertBlockNum_0[i] != -1)
			{
				revertBlockNum_0[i] = moveBlockNum[0];
			}
			if (revertBlockNum_1[i] != -1)
			{
				revertBlockNum_1[i] = moveBlockNum[1];
			}
			if (revertBlockNum_2[i] != -1)
			{
				revertBlockNum_2[i] = moveBlockNum[2];
			}
		}
	}

	/// <summary>
	/// Clears the flag so the next BlockRotate charges a rotate item again.
	/// </summary>
	public void RotateButtonClick()
	{
		rotate = false;
	}

	private bool rotate;

	/// <summary>
	/// Charges a rotate item only on the first rotation after RotateButtonClick; later rotations
	/// until the next click are free. Each piece id steps to the next id in its group: 3→4→5→6→3,
	/// 16 to 19 and 20 to 23 cycle the same way, pairs such as 1↔2 and 7↔8 swap, and 0, 9 and 28
	/// map to themselves. These groups are the ranges RandomNum draws from, so rotation never moves
	/// a piece to another tier.
	/// </summary>
	public void BlockRotate(int num)
	{
		if (rotate == false)
		{
			rotate = true;
			itemCount[1]--;
			ObscuredPrefs.SetInt("ITEM_COUNT_1", itemCount[1]);
			ItemCountSet();
			GuideClear();
		}
		RotateSoundPlay();
		if (moveBlockNum[num] == 0)
		{
			moveBlockNum[num] = 0;
		}
		else if (moveBlockNum[num] == 1)
		{
			moveBlockNum[num] = 2;
		}
		else if (moveBlockNum[num] == 2)
		{
			moveBlockNum[num] = 1;
		}
		else if (moveBlockNum[num] == 3)
		{
			moveBlockNum[num] = 4;
		}
		else if (moveBlockNum[num] == 4)
		{
			moveBlockNum[num] = 5;
		}
		else if (moveBlockNum[num] == 5)
		{
			moveBlockNum[num] = 6;
		}
		else if (moveBlockNum[num] == 6)
		{
			moveBlockNum[num] = 3;
		}
		else if (moveBlockNum[num] == 7)
		{
			moveBlockNum[num] = 8;
		}
		else if (moveBlockNum[num] == 8)
		{
			moveBlockNum[num] = 7;
		}
		else if (moveBlockNum[num] == 9)
		{
			moveBlockNum[num] = 9;
		}
		else if (moveBlockNum[num] == 10)
		{
			moveBlockNum[num] = 11;
		}
		else if (moveBlockNum[num] == 11)
		{
			moveBlockNum[num] = 10;
		}
		else if (moveBlockNum[num] == 12)
		{
			moveBlockNum[num] = 13;
		}
		else if (moveBlockNum[num] == 13)
		{
			moveBlockNum[num] = 12;
		}
		else if (moveBlockNum[num] == 14)
		{
			moveBlockNum[num] = 15;
		}
		else if (moveBlockNum[num] == 15)
		{
			moveBlockNum[num] = 14;
		}
		else if (moveBlockNum[num] == 16)
		{
			moveBlockNum[num] = 17;
		}
		else if (moveBlockNum[num] == 17)
		{
			moveBlockNum[num] = 18;
		}
		else if (moveBlockNum[num] == 18)
		{
			moveBlockNum[num] = 19;
		}
		else if (moveBlockNum[num] == 19)
		{
			moveBlockNum[num] = 16;
		}
		else if (moveBlockNum[num] == 20)
		{
			moveBlockNum[num] = 21;
		}
		else if (moveBlockNum[num] == 21)
		{
			moveBlockNum[num] = 22;
		}
		else if (moveBlockNum[num] == 22)
		{
			moveBlockNum[num] = 23;
		}
		else if (moveBlockNum[num] == 23)
		{
			moveBlockNum[num] = 20;
		}
		else if (moveBlockNum[num] == 24)
		{
			moveBlockNum[num] = 25;
		}
		else if (moveBlockNum[num] == 25)
		{
			moveBlockNum[num] = 24;
		}
		else if (moveBlockNum[num] == 26)
		{
			moveBlockNum[num] = 27;
		}
		else if (moveBlockNum[num] == 27)
		{
			moveBlockNum[num] = 26;
		}
		else if (moveBlockNum[num] == 28)
		{
			moveBlockNum[num] = 28;
		}
		// Re-centers the joystick for the new id. Only joysticks 0–2 have their visible block
		// swapped below.
		joystickMoveCenter[num].localPosition = moveCenterPos[moveBlockNum[num]];
		baseFalseButton.onClick.Invoke();
		if (num == 0)
		{
			for (int i = 0; i < joystickBlock_0.Length; i++)
			{
				joystickBlock_0[i].SetActive(false);
			}
			joystickBlock_0[moveBlockNum[0]].SetActive(true);
			joystickMoveBox[0].name = moveBlockNum[0].ToString();
		}
		else if (num == 1)
		{
			for (int i = 0; i < joystickBlock_1.Length; i++)
			{
				joystickBlock_1[i].SetActive(false);
			}
			joystickBlock_1[moveBlockNum[1]].SetActive(true);
			joystickMoveBox[1].name = moveBlockNum[1].ToString();
		}
		else if (num == 2)
		{
			for (int i = 0; i < joystickBlock_2.Length; i++)
			{
				joystickBlock_2[i].SetActive(false);
			}
			joystickBlock_2[moveBlockNum[2]].SetActive(true);
			joystickMoveBox[2].name = moveBlockNum[2].ToString();
		}
		// Same history rewrite as BlockReset, so undo keeps the rotated pieces.
		for (int i = 0; i < revertBlockNum_0.Length; i++)
		{
			if (revertBlockNum_0[i] != -1)
			{
				revertBlockNum_0[i] = moveBlockNum[0];
			}
			if (revertBlockNum_1[i] != -1)
			{
				revertBlockNum_1[i] = moveBlockNum[1];
			}
			if (revertBlockNum_2[i] != -1)
			{
				revertBlockNum_2[i] = moveBlockNum[2];
			}
		}
	}

	#endregion
	#region 그리드 & 블록 조작 메소드

	/// <summary>
	/// Clicked by ZeroTouchCheck when a drag state is left behind.
	/// </summary>
	public Button BlockBackButton;

	/// <summary>
	/// Hides any active placement previews before switching the target cell, so previews from the
	/// old selection do not stay on screen.
	/// </summary>
	public void GridSet(GridControl grid)
	{
		for (int i = 0; i < cubeReviewPool.Count; i++)
		{
			if (cubeReviewPool[i].activeSelf)
			{
				cubeReviewPool[i].SetActive(false);
			}
		}
		selectedGridControl = grid;
	}

	private int blockDownCount;

	/// <summary>
	/// Places the piece through the selected cell. A gift appears only after more than 50 drops and
	/// more than 200 ticks (about seconds) since the last one, and both counters then restart. In
	/// story mode every drop also starts StageFailCheck.
	/// </summary>
	public void BlockDown()
	{
		selectedGridControl.BlockDown();
		blockDownCount++;
		if (blockDownCount > 50 && giftTimeCount > 200)
		{
			blockDownCount = 0;
			giftTimeCount = 0;
			GiftMake();
		}
		if (gameMode == 1)
		{
			StartCoroutine("StageFailCheck");
		}
	}

	private WaitForSeconds stageFailDelay = new WaitForSeconds(0.7f);

	private bool lastBlock;
	private bool stageFail;

	/// <summary>
	/// Acts only when no joystickBase is active. It hides the tutorial, slides out gameGaui[3],
	/// blocks touches, sets openWindow to -1 and waits 0.7 s. If any cube still remains, the stage
	/// is reported as failed. An empty board does nothing here; success comes through
	/// StageClearCheck on the line-clear path.
	/// </summary>
	IEnumerator StageFailCheck()
	{
		lastBlock = true;
		for (int i = 0;i < joystickBase.Length;i++)
		{
			if (joystickBase[i].activeSelf)
			{
				lastBlock = false;
				break;
			}
		}
		if (lastBlock)
		{
			_stageManager.tutorialBlock.SetActive(false);
			_uiManager.gameGaui[3].MoveOut();
			_uiManager.touchMask.SetActive(true);
			_uiManager.openWindow = -1;
			yield return stageFailDelay;
			stageFail = false;
			for (int i = 0;i < _gridControl.Length;i++)
			{
				if (_gridControl[i].cubeOn)
				{
					stageFail = true;
					break;
				}
			}
			if (stageFail)
			{
				StageClear(false);
			}
		}
	}

	public Text[] scoreLabel;
	public int score;
	private WaitForSeconds scoreUpDelay = new WaitForSeconds(0.04f);

	public Animator _scoreLabelAnimator;

	public void ScoreUp(int num)
	{
		StartCoroutine(ScoreUpCoroutine(num));
	}

	/// <summary>
	/// Counts the score up in visible steps every 0.04 s. Below 10 it adds one at a time; otherwise
	/// it makes ten steps of num / 10 with integer division. So 40 adds 4 ten times, and 25 would
	/// add only 20. The label animator runs only in endless mode.
	/// </summary>
	IEnumerator ScoreUpCoroutine(int num)
	{
		if (gameMode == 0)
		{
			_scoreLabelAnimator.SetBool("On", true);
		}
		if (num < 10)
		{
			for (int i = 0;i < num;i++)
			{
				score++;
				ScoreSet();
				yield return scoreUpDelay;
			}
		}
		else
		{
			for (int i = 0; i < 10; i++)
			{
				score = score + (num / 10);
				ScoreSet();
				yield return scoreUpDelay;
			}
		}
		if (gameMode == 0)
		{
			_scoreLabelAnimator.SetBool("On", false);
		}
	}

	/// <summary>
	/// Writes the offset score to every label; a stored 123 shows as 0.
	/// </summary>
	public void ScoreSet()
	{
		for (int i = 0; i < scoreLabel.Length; i++)
		{
			scoreLabel[i].text = (score - 123).ToString();
		}
	}

	/// <summary>
	/// Piece id per joystick. Endless uses entries 0–2, and story mode fills entries 3–5 through
	/// StageBLockMake.
	/// </summary>
	public int[] moveBlockNum;
	public bool blockAble; 

	/// <summary>
	/// First shows the hammer masks if the board is empty and hides them once any cube exists. It
	/// then checks whether any of the three current pieces still fits: each piece is scanned over
	/// all cells, starting with every cell's flag cleared and skipping cells already flagged during
	/// that scan. With no fit the run ends; otherwise the game is saved.
	/// </summary>
	public void GameOverCheck()
	{
		hammerMask.SetActive(true);
		hammerLeftMask.SetActive(true);
		for (int i = 0; i < _gridControl.Length; i++)
		{
			if (_gridControl[i].cubeOn)
			{
				hammerMask.SetActive(false);
				hammerLeftMask.SetActive(false);
				break;
			}
		}

		// blockAble is only cleared here. It stays false, and GameOver fires, unless the
		// GridControl.GameOverCheck calls set it.
		blockAble = false;
		for (int i = 0; i < _gridControl.Length; i++)
		{
			_gridControl[i].gameOverCheck = false;
		}
		// Tells GuideBlockSet which piece a fit belongs to while that piece's scan runs.
		guideJoystickNum = 0;
		for (int i = 0; i < _gridControl.Length; i++)
		{
			if (!_gridControl[i].gameOverCheck)
			{
				_gridControl[i].GameOverCheck(moveBlockNum[0]);
			}
		}
		for (int i = 0; i < _gridControl.Length; i++)
		{
			_gridControl[i].gameOverCheck = false;
		}
		guideJoystickNum = 1;
		for (int i = 0; i < _gridControl.Length; i++)
		{
			if (!_gridControl[i].gameOverCheck)
			{
				_gridControl[i].GameOverCheck(moveBlockNum[1]);
			}
		}
		for (int i = 0; i < _gridControl.Length; i++)
		{
			_gridControl[i].gameOverCheck = false;
		}
		guideJoystickNum = 2;
		for (int i = 0; i < _gridControl.Length; i++)
		{
			if (!_gridControl[i].gameOverCheck)
			{
				_gridControl[i].GameOverCheck(moveBlockNum[2]);
			}
		}
		if (!blockAble)
		{
			GameOver();
		}
		else
		{
			_saveManager.SaveGame();
		}
	}

	#endregion
	#region 가이드 메소드
	/// <summary>
	/// Cell index of a found fit for each of the three pieces; -1 means none.
	/// </summary>
	public int[] guideBlockNum;
	private int guideJoystickNum;
	private int guideNum;
	public GameObject[] joystickGuideGlow;
	private bool guideAble;
	// because game board index will be too messy(for example : moveblocknum[0] will not always be joystickguideglow[0], so i will make newguideonfunction('guideOn()'
	public void GuideBlockSet(int num)
	{
		// Records the cell for the piece currently being scanned, as chosen by guideJoystickNum in
		// GameOverCheck.
		guideBlockNum[guideJoystickNum] = num;
	}

	/// <summary>
	/// Lights a random piece that has a fit and asks its cell to show the guide.
	/// </summary>
	public void GuideOn()
	{
		guideAble = false;
		for (int i = 0;i < 3;i++)
		{
			if (guideBlockNum[i] != -1)
			{
				guideAble = true;
				break;
			}
		}
		if (guideAble)
		{
			// Retries random picks until one lands on a piece with a fit. It ends because the
			// check above found at least one.
			guideNum = Random.Range(0, 3);
			while (guideBlockNum[guideNum] == -1)
			{
				guideNum = Random.Range(0, 3);
			}
			joystickGuideGlow[guideNum].SetActive(true);
			_gridControl[guideBlockNum[guideNum]].GuidOn(moveBlockNum[guideNum]);
		}
	}
	#endregion
	#region 게임 오버 & 게임 정지
	/// <summary>
	/// Acts only while a run is active. It takes a screenshot, records the best score and plays the
	/// sound. GameOut then clears gameStart, so later calls do nothing until a restart or revive.
	/// The revive button is offered only if this run has not revived yet.
	/// </summary>
	public void GameOver()
	{
		_uiManager.OpenWindowSet(-1);
		if (gameStart)
		{
			_uniShare.TakeScreenshot();
			BestScoreSet();
			_uiManager.TouchMaskOn();
			GameOverSoundPlay();
			GameOut();
			reviveButton.SetActive(!revive);
			_uiManager.gameGaui[1].MoveOut();
			_uiManager.gameGaui[2].MoveOut();
			_uiManager.gameGaui[3].MoveOut();
			StartCoroutine("GameOverCoroutine");
		}
	}

	/// <summary>
	/// Clearing gameStart is what makes GameOver and StageClear run once per run.
	/// </summary>
	public void GameOut()
	{
		GuideClear();
		gameStart = false;
	}

	private WaitForSeconds gameOverDelay = new WaitForSeconds(0.6f);

	

	public GameObject gameOverJoystickMask;

	/// <summary>
	/// Shows the no-more-blocks banner for 2.4 s (four 0.6 s waits) and records the best score
	/// again. After another 0.6 s it zooms out and opens the game-over window (id 3).
	/// </summary>
	IEnumerator GameOverCoroutine()
	{
		gameOverJoystickMask.SetActive(true);
		noMoreBlockGaui.gameObject.SetActive(true);
		noMoreBlockGaui.MoveIn();
		yield return gameOverDelay;
		yield return gameOverDelay;
		yield return gameOverDelay;
		yield return gameOverDelay;
		noMoreBlockGaui.MoveOut();
		BestScoreSet();
		yield return gameOverDelay;
		_cameraControl.ZoomOut();
		for (int i = 0; i < _uiManager.gameOverGaui.Length; i++)
		{
			_uiManager.gameOverGaui[i].gameObject.SetActive(true);
			_uiManager.gameOverGaui[i].MoveIn();
		}
		_uiManager.OpenWindowDelaySet(3);
	}

	/// <summary>
	/// Same guard and teardown as GameOver for a finished stage. The flag selects between the
	/// cleared and failed presentation.
	/// </summary>
	public void StageClear(bool stageClearCheck)
	{
		_uiManager.OpenWindowSet(-1);
		if (gameStart)
		{
			_uiManager.TouchMaskOn();
			GameOut();
			_uiManager.gameGaui[1].MoveOut();
			_uiManager.gameGaui[2].MoveOut();
			_uiManager.gameGaui[3].MoveOut();
			StartCoroutine(ClearCoroutine(stageClearCheck));
		}
	}
	public GameObject[] clearLabel;
	public GameObject nextButton;
	/// <summary>
	/// Shows the cleared or failed label and zooms out. After 0.6 s it brings in the last clearGaui
	/// element, then the rest after 1.2 s, and opens window 12.
	/// </summary>
	IEnumerator ClearCoroutine(bool stageClearCheck)
	{
		if (stageClearCheck)
		{
			nextButton.SetActive(stageNum < 300);
			clearLabel[0].SetActive(true);
			clearLabel[1].SetActive(false);
			// Progress is stored as 123 + stage + 1, with 124 as the default. Example: clearing
			// stage 5 stores 129 if the saved value is lower. Stage 300 and above neither store
			// progress nor show the next button.
			if (stageNum < 300 && ObscuredPrefs.GetInt("CLEAR_STAGE", 124) < 123 + stageNum + 1)
			{
				ObscuredPrefs.SetInt("CLEAR_STAGE", 123 + stageNum + 1);
			}
			_stageManager.StageButtomColorSet();
			_googlePlayManager.AchievementCheck(stageNum);
			_gameCenterControl.AchievementCheck(stageNum);
		}
		else
		{
			nextButton.SetActive(false);
			clearLabel[0].SetActive(false);
			clearLabel[1].SetActive(true);
		}
		_cameraControl.ZoomOut();
		yield return gameOverDelay;
		// The last clearGaui element is reset and shown first; the loop below brings in the others
		// after the extra wait.
		_uiManager.clearGaui[_uiManager.clearGaui.Length-1].gameObject.SetActive(true);
		_uiManager.clearGaui[_uiManager.clearGaui.Length - 1].Reset();
		_uiManager.clearGaui[_uiManager.clearGaui.Length - 1].MoveIn();
		if (stageClearCheck)
		{
			confetti[2].SetActive(true);
			StageClearSoundPlay();
		}
		else
		{
			GameOverSoundPlay();
		}
		gameOverJoystickMask.SetActive(true);
		yield return gameOverDelay;
		yield return gameOverDelay;
		for (int i = 0; i < _uiManager.clearGaui.Length - 1; i++)
		{
			_uiManager.clearGaui[i].gameObject.SetActive(true);
			_uiManager.clearGaui[i].MoveIn();
		}
		_uiManager.OpenWindowDelaySet(12);
	}

	private bool revive;

	/// <summary>
	/// Resumes the ended run without Reset, so board, score and history stay as they were. revive
	/// stays true until Reset, so a second game over hides the revive button.
	/// </summary>
	public void Revive() //게임 재개
	{
		_uiManager.OpenWindowSet(-1);
		revive = true;
		gameStart = true;
		selectedGridControl = outLineGrid;
		_cameraControl.RevieZoomIn_0();
		for (int i = 0;i < reviveHammer.Length;i++)
		{
			reviveHammer[i].gameObject.SetActive(true);
			reviveHammer[i].MoveIn();
		}
		for (int i = 0; i < _uiManager.gameOverGaui.Length; i++)
		{
			_uiManager.gameOverGaui[i].MoveOut();
		}
		gameOverJoystickMask.SetActive(false);
	}

	public GameObject reviveButton;

	public GAui noMoreBlockGaui;

	private int reviveHammerCount;

	public GAui[] reviveHammer;

	/// <summary>
	/// Each call grants one hammer. The second call also brings back the game UI and camera and
	/// reopens window 1. Reset sets the counter back to zero.
	/// </summary>
	public void ReviveHammer()
	{
		reviveHammerCount++;
		if (reviveHammerCount == 2)
		{
			_uiManager.gameGaui[1].MoveIn();
			_uiManager.gameGaui[2].MoveIn();
			_uiManager.gameGaui[3].MoveIn();
			_cameraControl.RevieZoomIn_1();
			_uiManager.OpenWindowDelaySet(1);
		}
		itemCount[0]++;
		ObscuredPrefs.SetInt("ITEM_COUNT_0", itemCount[0]);
		ItemCountSet();
	}

	public int bestScore;
	public Text bestScoreLabel;
	/// <summary>
	/// The default of 123 shows as a best score of 0. The saved value only ever rises, and the
	/// reported score is the offset-free value.
	/// </summary>
	public void BestScoreSet()
	{
		bestScore = ObscuredPrefs.GetInt("BEST_SCORE", 123);
		if (score > bestScore)
		{
			bestScore = score;
			ObscuredPrefs.SetInt("BEST_SCORE", bestScore);
		}
		bestScoreLabel.text = (bestScore - 123).ToString();
		_googlePlayManager.HighScoreReport(bestScore - 123);
	}

	#endregion
	#region 선물 메소드
	public GameObject gift;
	public GameObject giftWindow;
	public GameObject[] giftItem;
	public GameObject[] giftItem2;
	public GameObject giftCheckWindow;
	
	/// <summary>
	/// Only endless mode spawns gifts. Turning the object off and on again restarts it at x between
	/// −0.7 and 0.7 and y −15.
	/// </summary>
	public void GiftMake()
	{
		if (gameMode == 0)
		{
			gift.SetActive(false);
			gift.transform.position = Vector2.right * Random.Range(-0.7f,0.7f) + Vector2.up * -15f;
			gift.SetActive(true);
		}
	}

	private int giftNum;

	/// <summary>
	/// Acts only when window 1 is open. It draws one of four gifts (0–3), shows that gift's item in
	/// both groups and opens window 10.
	/// </summary>
	public void GiftTouch()
	{
		if (_uiManager.openWindow == 1)
		{
			_cameraControl.ZoomOut();
			gift.SetActive(false);
			_uiManager.OpenWindowDelaySet(10);
			giftNum = Random.Range(0, 4);
			for (int i = 0; i < giftItem.Length; i++)
			{
				giftItem[i].SetActive(false);
			}
			giftItem[giftNum].SetActive(true);
			for (int i = 0; i < giftItem2.Length; i++)
			{
				giftItem2[i].SetActive(false);
			}
			giftItem2[giftNum].SetActive(true);
			giftWindow.gameObject.SetActive(true);
			GiftSoundPlay();
		}
	}

	/// <summary>
	/// Rewards by gift: 3 hammers, 5 rotates, 5 refreshes or 10 reverts. The ItemPlus call also
	/// closes the shop if it is open.
	/// </summary>
	public void GiftGet()
	{
		if (giftNum == 0)
		{
			ItemPlus_0(3);
		}
		else if (giftNum == 1)
		{
			ItemPlus_1(5);
		}
		else if (giftNum == 2)
		{
			ItemPlus_2(5);
		}
		else if (giftNum == 3)
		{
			ItemPlus_3(10);
		}
		giftCheckWindow.SetActive(true);
		_uiManager.OpenWindowSet(14);
	}
	#endregion
	#region 블록 생성 메소드
	/// <summary>
	/// Index of the joystick most recently used. NextTurnCoroutine refills it in endless mode or
	/// removes it in story mode.
	/// </summary>
	[HideInInspector]
	public int joystickNum;

	public void JoystickNumSet(int num)
	{
		joystickNum = num;
	}

	public GameObject[] joystickBlock_0;
	public GameObject[] joystickBlock_1;
	public GameObject[] joystickBlock_2;
	public GameObject[] joystickBlock_3;
	public GameObject[] joystickBlock_4;
	public GameObject[] joystickBlock_5;
	public GameObject[] joystickMoveBox;

	private int randomBlockNum;

	public RectTransform[] joystickMoveCenter;

	public Vector2[] moveCenterPos;

	public Image[] joystick;
	public GameObject[] joystickBase;
	public Button baseFalseButton;

	/// <summary>
	/// Draws a piece id for joystick num, recenters it, replays the back-button handlers and shows
	/// only that piece's block. Only num 0–2 update moveBlockNum and the visible block.
	/// </summary>
	public void RandomBlockMake(int num)
	{
		RandomNumSet();
		joystickMoveCenter[num].localPosition = moveCenterPos[randomBlockNum];
		baseFalseButton.onClick.Invoke();
		if (num == 0)
		{
			for (int i = 0; i < joystickBlock_0.Length; i++)
			{
				joystickBlock_0[i].SetActive(false);
			}
			joystickBlock_0[randomBlockNum].SetActive(true);
			moveBlockNum[0] = randomBlockNum;
			joystickMoveBox[0].name = randomBlockNum.ToString();
		}
		else if (num == 1)
		{
			for (int i = 0; i < joystickBlock_1.Length; i++)
			{
				joystickBlock_1[i].SetActive(false);
			}
			joystickBlock_1[randomBlockNum].SetActive(true);
			moveBlockNum[1] = randomBlockNum;
			joystickMoveBox[1].name = randomBlockNum.ToString();
		}
		else if (num == 2)
		{	
			for (int i = 0; i < joystickBlock_2.Length; i++)
			{
				joystickBlock_2[i].SetActive(false);
			}
			joystickBlock_2[randomBlockNum].SetActive(true);
			moveBlockNum[2] = randomBlockNum;
			joystickMoveBox[2].name = randomBlockNum.ToString();
		}
	}

	/// <summary>
	/// Sets story joystick num to a fixed piece. A blockNum of -1 hides the joystick and turns off
	/// its touch input instead of showing a block.
	/// </summary>
	public void StageBLockMake(int num, int blockNum)
	{
		if (blockNum != -1)
		{
			joystickMoveCenter[num].localPosition = moveCenterPos[blockNum];
		}

		if (num == 0)
		{
			for (int i = 0; i < joystickBlock_0.Length; i++)
			{
				joystickBlock_0[i].SetActive(false);
			}
			if (blockNum != -1)
			{
				JoystickMake(num);
				joystickBlock_0[blockNum].SetActive(true);
				moveBlockNum[0] = blockNum;
				joystickMoveBox[0].name = blockNum.ToString();
			}
			else
			{
				JoystickRemove(num);
			}
		}
		else if (num == 1)
		{
			for (int i = 0; i < joystickBlock_1.Length; i++)
			{
				joystickBlock_1[i].SetActive(false);
			}
			if (blockNum != -1)
			{
				JoystickMake(num);
				joystickBlock_1[blockNum].SetActive(true);
				moveBlockNum[1] = blockNum;
				joystickMoveBox[1].name = blockNum.ToString();
			}
			else
			{
				JoystickRemove(num);
			}
		}
		else if (num == 2)
		{
			for (int i = 0; i < joystickBlock_2.Length; i++)
			{
				joystickBlock_2[i].SetActive(false);
			}
			if (blockNum != -1)
			{
				JoystickMake(num);
				joystickBlock_2[blockNum].SetActive(true);
				moveBlockNum[2] = blockNum;
				joystickMoveBox[2].name = blockNum.ToString();
			}
			else
			{
				JoystickRemove(num);
			}
		}
		else if (num == 3)
		{
			for (int i = 0; i < joystickBlock_0.Length; i++)
			{
				joystickBlock_3[i].SetActive(false);
			}
			if (blockNum != -1)
			{
				JoystickMake(num);
				joystickBlock_3[blockNum].SetActive(true);
				moveBlockNum[3] = blockNum;
				joystickMoveBox[3].name = blockNum.ToString();
			}
			else
			{
				JoystickRemove(num);
			}
		}
		else if (num == 4)
		{
			for (int i = 0; i < joystickBlock_1.Length; i++)
			{
				joystickBlock_4[i].SetActive(false);
			}
			if (blockNum != -1)
			{
				JoystickMake(num);
				joystickBlock_4[blockNum].SetActive(true);
				moveBlockNum[4] = blockNum;
				joystickMoveBox[4].name = blockNum.ToString();
			}
			else
			{
				JoystickRemove(num);
			}
		}
		else if (num == 5)
		{
			for (int i = 0; i < joystickBlock_2.Length; i++)
			{
				joystickBlock_5[i].SetActive(false);
			}
			if (blockNum != -1)
			{
				JoystickMake(num);
				joystickBlock_5[blockNum].SetActive(true);
				moveBlockNum[5] = blockNum;
				joystickMoveBox[5].name = blockNum.ToString();
			}
			else
			{
				JoystickRemove(num);
			}
		}
	}

	/// <summary>
	/// Hides the joystick base and stops its image from receiving touches. The center is placed for
	/// the last randomly drawn piece.
	/// </summary>
	public void JoystickRemove(int num)
	{
		joystickMoveCenter[num].localPosition = moveCenterPos[randomBlockNum];
		baseFalseButton.onClick.Invoke();
		joystick[num].raycastTarget = false;
		joystickBase[num].SetActive(false);
	}

	/// <summary>
	/// Counterpart of JoystickRemove: it shows the base and lets its image receive touches again.
	/// </summary>
	public void JoystickMake(int num)
	{
		joystickMoveCenter[num].localPosition = moveCenterPos[randomBlockNum];
		baseFalseButton.onClick.Invoke();
		joystick[num].raycastTarget = true;
		joystickBase[num].SetActive(true);
	}
	private int randomNum;

	/// <summary>
	/// Picks a size tier from the shown score (score − 123); higher scores raise both ends of the
	/// range. Integer Random.Range excludes its upper bound, so a shown score of 600 (above 400)
	/// draws 2–9. The result always stays within 0–12, the tiers RandomNum handles.
	/// </summary>
	private void RandomNumSet()
	{
		if (score - 123 > 5000)
		{
			randomNum = Random.Range(6,13);
		}
		else if (score - 123 > 4500)
		{
			randomNum = Random.Range(5, 13);
		}
		else if (score - 123 > 4000)
		{
			randomNum = Random.Range(5, 12);
		}
		else if (score - 123 > 3500)
		{
			randomNum = Random.Range(4, 12);
		}
		else if (score - 123 > 3000)
		{
			randomNum = Random.Range(4, 11);
		}
		else if (score - 123 > 1500)
		{
			randomNum = Random.Range(3, 11);
		}
		else if (score - 123 > 800)
		{
			randomNum = Random.Range(3, 10);
		}
		else if (score - 123 > 400)
		{
			randomNum = Random.Range(2, 10);
		}
		else if (score - 123 > 200)
		{
			randomNum = Random.Range(2, 9);
		}
		else if (score - 123 > 150)
		{
			randomNum = Random.Range(1, 9);
		}
		else if (score - 123 > 100)
		{
			randomNum = Random.Range(1, 8);
		}
		else if (score - 123 > 50)
		{
			randomNum = Random.Range(0, 8);
		}
		else
		{
			randomNum = Random.Range(0, 7);
		}

		// Mixes tiers. Above 5 there is a one-in-four chance to drop by 3–6, otherwise one in
		// eight to become 5, then one in eight to become 10. At 5 or below there is a one-in-five
		// chance to rise by 1–5, otherwise one in eight to become 0–3. Example: 7 minus 4 gives
		// tier 3.
		if (randomNum > 5)
		{
			if (Random.Range(0, 4) == 0)
			{
				randomNum = randomNum - Random.Range(3, 7);
			}
			else if (Random.Range(0, 8) == 0)
			{
				randomNum = 5;
			}
			else if (Random.Range(0, 8) == 0)
			{
				randomNum = 10;
			}
		}
		else
		{
			if (Random.Range(0, 5) == 0)
			{
				randomNum = randomNum + Random.Range(1, 6);
			}
			else if(Random.Range(0, 8) == 0)
			{
				randomNum = Random.Range(0, 4);
			}
		}
		RandomNum(randomNum);
	}

	/// <summary>
	/// Maps a tier to a piece id group: 0→0, 1→1–2, 2→3–6, 3→7–8, 4→9, 5→10–11, 6→12–13, 7→14–15,
	/// 8→16–19, 9→20–23, 10→24–25, 11→26–27, 12→28. These are the groups BlockRotate cycles within.
	/// </summary>
	private void RandomNum(int num)
	{
		if (num == 0)
		{
			randomBlockNum = 0;
		}
		else if (num == 1)
		{
			randomBlockNum = Random.Range(1, 3);
		}
		else if (num == 2)
		{
			randomBlockNum = Random.Range(3, 7);
		}
		else if (num == 3)
		{
			randomBlockNum = Random.Range(7, 9);
		}
		else if (num == 4)
		{
			randomBlockNum = 9;
		}
		else if (num == 5)
		{
			randomBlockNum = Random.Range(10, 12);
		}
		else if (num == 6)
		{
			randomBlockNum = Random.Range(12, 14);
		}
		else if (num == 7)
		{
			randomBlockNum = Random.Range(14, 16);
		}
		else if (num == 8)
		{
			randomBlockNum = Random.Range(16, 20);
		}
		else if (num == 9)
		{
			randomBlockNum = Random.Range(20, 24);
		}
		else if (num == 10)
		{
			randomBlockNum = Random.Range(24, 26);
		}
		else if (num == 11)
		{
			randomBlockNum = Random.Range(26, 28);
		}
		else if (num == 12)
		{
			randomBlockNum = 28;
		}
	}
	#endregion
	#region 다음 턴, 가이드

	/// <summary>
	/// 0 is endless and 1 is story; the mode decides refills, guides, gifts and clear checks.
	/// </summary>
	public int gameMode;

	public GameObject[] modeButton_0;
	public GameObject[] modeButton_1;

	private WaitForSeconds nextTurnDelay = new WaitForSeconds(0.2f);

	/// <summary>
	/// Hides placement previews now and runs the rest of the turn in NextTurnCoroutine.
	/// </summary>
	public void NextTurn()
	{
		for (int i = 0;i < cubeReviewPool.Count;i++)
		{
			if (cubeReviewPool[i].activeSelf)
			{
				cubeReviewPool[i].SetActive(false);
			}
		}
		StartCoroutine("NextTurnCoroutine");
	}

	public void GridNumSet()
	{
		for (int i = 0; i < _gridControl.Length; i++)
		{
			_gridControl[i].GridNumSet();
		}
	}

	/// <summary>
	/// Endless turns on joysticks 0–2 and turns off 3–5. Story turns on 3–5 and leaves 0–2
	/// untouched. Each mode shows its own buttons.
	/// </summary>
	public void GameModeSet(int num)
	{
		if (num == 0)
		{
			gameMode = 0;
			JoystickMake(0);
			JoystickMake(1);
			JoystickMake(2);
			JoystickRemove(3);
			JoystickRemove(4);
			JoystickRemove(5);
			for (int i = 0; i < modeButton_0.Length; i++)
			{
				modeButton_0[i].SetActive(true);
			}
			for (int i = 0; i < modeButton_1.Length; i++)
			{
				modeButton_1[i].SetActive(false);
			}
		}
		else if (num == 1)
		{
			gameMode = 1;
			JoystickMake(3);
			JoystickMake(4);
			JoystickMake(5);
			for (int i = 0; i < modeButton_0.Length; i++)
			{
				modeButton_0[i].SetActive(false);
			}
			for (int i = 0; i < modeButton_1.Length; i++)
			{
				modeButton_1[i].SetActive(true);
			}
		}
	}

	/// <summary>
	/// Refreshes cell numbers and clears guides. The used joystick is then refilled (endless) or
	/// removed (story), and the six-second guide countdown restarts only in endless. After 0.2 s
	/// line clears are checked.
	/// </summary>
	IEnumerator NextTurnCoroutine()
	{
		GridNumSet();
		GuideClear();
		if (gameMode == 0)
		{
			RandomBlockMake(joystickNum);
		}
		else
		{
			JoystickRemove(joystickNum);
		}
		StopCoroutine("GuideCountCoroutine");
		if (gameMode == 0)
		{
			StartCoroutine("GuideCountCoroutine");
		}
		yield return nextTurnDelay;
		LineClearCheck();
	}

	private WaitForSeconds guideCoountDelay = new WaitForSeconds(6f);

	/// <summary>
	/// Shows a hint once six seconds pass without being stopped; GuideClear and NextTurnCoroutine
	/// stop it.
	/// </summary>
	IEnumerator GuideCountCoroutine()
	{
		yield return guideCoountDelay;
		GuideOn();
	}

	/// <summary>
	/// Stops the hint countdown and hides every guide preview and joystick glow.
	/// </summary>
	public void GuideClear()
	{
		StopCoroutine("GuideCountCoroutine");
		for (int i = 0;i < _gridControl.Length;i++)
		{
			_gridControl[i].guideReview.SetActive(false);
		}
		for (int i = 0; i < joystickGuideGlow.Length; i++)
		{
			joystickGuideGlow[i].SetActive(false);
		}
	}

	public Text[] comboLabel;
	public string[] comboString;

	/// <summary>
	/// Fills combo texts by line count. Every entry first gets text 3, then entries 1–4 get texts
	/// 0–3 and entry 0 gets text 0, so five or more lines reuse text 3. comboString needs at least
	/// five entries.
	/// </summary>
	public void ComboTextSet()
	{
		for (int i = 0; i < comboString.Length; i++)
		{
			comboString[i] = comboStringText[3].text;
		}
		for (int i = 1; i < 5; i++)
		{
			comboString[i] = comboStringText[i - 1].text;
		}
		comboString[0] = comboStringText[0].text;
	}

	public GameObject comboBox;

	public SpriteRenderer gridEffect;

	public GameObject[] confetti;

	public Text[] comboStringText;
	public Button[] themaUseButton;
	public GameObject[] themaUseButtonIcon;
	public GameObject[] themaOpenButton;

	private int clearLineCount;

	/// <summary>
	/// Counts full lines in both directions: first groups sharing a tens digit, then groups sharing
	/// a units digit. A sweep starts for each full line, so a cell in a full line of each kind is
	/// exploded by both sweeps. Clears give 10 × n² points, for example two lines give 40. Without
	/// clears the turn ends at once with GameOverCheck and BlockRevertSave; with clears the pop
	/// coroutine runs them afterwards.
	/// </summary>
	public void LineClearCheck()
	{
		clearLineCount = 0;
		for (int i = 0; i < 10; i++)
		{
			clear = true;
			for (int j = 0; j < 10; j++)
			{
				if (_gridControl[j + (i * 10)].cubeOn == false)
				{
					clear = false;
					break;
				}
			}
			if (clear == true)
			{
				StartCoroutine(LineClearCoroutine_0(i));
				clearLineCount++;
			}
		}
		for (int i = 0; i < 10; i++)
		{
			clear = true;
			for (int j = 0; j < 10; j++)
			{
				if (_gridControl[(j * 10) + i].cubeOn == false)
				{
					clear = false;
					break;
				}
			}
			if (clear == true)
			{
				StartCoroutine(LineClearCoroutine_1(i));
				clearLineCount++;
			}
		}
		if (clearLineCount > 0)
		{
			StartCoroutine(PopSoundCoroutineZoomIn(clearLineCount));
			ScoreUp(10 * clearLineCount * clearLineCount);
			comboLabel[0].text = comboString[clearLineCount];
			if (gameMode == 0)
			{
				comboLabel[1].text = "+" + (10 * clearLineCount * clearLineCount).ToString();
			}
			else
			{
				comboLabel[1].text = string.Empty;
			}
			// Turning the combo box off and then on restarts it even if it is already showing.
			comboBox.SetActive(false);
			comboBox.SetActive(true);
			gridEffect.gameObject.SetActive(true);
			// Confetti grows with the count: two lines light one effect, three light two, and four
			// or more light three.
			if (clearLineCount == 2)
			{
				confetti[0].SetActive(true);
			}
			else if (clearLineCount == 3)
			{
				for (int i = 0; i < 2; i++)
				{
					confetti[i].SetActive(true);
				}
			}
			else if (clearLineCount >= 4)
			{
				for (int i = 0; i < 3; i++)
				{
					confetti[i].SetActive(true);
				}
			}
		}
		else
		{
			GameOverCheck();
			BlockRevertSave();
		}
	}

	/// <summary>
	/// Theme i counts as unlocked only when THEME_OPEN_i is saved as 1. Unlocked themes show their
	/// use icon and hide the unlock button.
	/// </summary>
	public void ThemaOpenCheck()
	{
		for (int i = 0;i < themaUseButton.Length;i++)
		{
			if (ObscuredPrefs.GetInt("THEME_OPEN_" + i.ToString(), 0) == 1)
			{
				themaUseButtonIcon[i].gameObject.SetActive(true);
				themaOpenButton[i].SetActive(false);
			}
			else
			{
				themaUseButtonIcon[i].gameObject.SetActive(false);
				themaOpenButton[i].SetActive(true);	
			}
		}
	}

	/// <summary>
	/// Saves the unlock, refreshes the buttons and selects the theme at once through its use
	/// button.
	/// </summary>
	public void ThemaOpen(int num)
	{
		ObscuredPrefs.SetInt("THEME_OPEN_"+num.ToString(),1);
		ThemaOpenCheck();
		themaUseButton[num].onClick.Invoke();
	}


	bool clear;

	WaitForSeconds lineClearDelay = new WaitForSeconds(0.02f);

	/// <summary>
	/// Waits 0.02 s, then explodes the ten cells of one tens-digit group at 0.02 s intervals.
	/// Afterwards it refreshes cell numbers and, in story mode, tests for an empty board.
	/// </summary>
	IEnumerator LineClearCoroutine_0(int num)
	{
		yield return lineClearDelay;
		for (int i = 0; i < 10; i++)
		{
			_gridControl[i + num * 10].CubeExplode();
			yield return lineClearDelay;
		}
		GridNumSet();
		if (gameMode == 1)
		{
			StageClearCheck();
		}
	}

	/// <summary>
	/// Same timing for a units-digit group, cells num, num + 10 … num + 90.
	/// </summary>
	IEnumerator LineClearCoroutine_1(int num)
	{
		yield return lineClearDelay;
		for (int i = 0; i < 10; i++)
		{
			_gridControl[i * 10 + num].CubeExplode();
			yield return lineClearDelay;
		}
		GridNumSet();
		if (gameMode == 1)
		{
			StageClearCheck();
		}
	}

	private bool stageClear;
	/// <summary>
	/// An empty board after a line sweep finishes the story stage as cleared.
	/// </summary>
	private void StageClearCheck()
	{
		stageClear = true;
		for (int i = 0; i < _gridControl.Length; i++)
		{
			if (_gridControl[i].cubeOn)
			{
				stageClear = false;
				break;
			}
		}
		if (stageClear)
		{
			StageClear(true);
		}
	}
	#endregion
	#region 사운드 메소드
	public AudioClip cubeDownSound;
	public AudioClip cubePopSound;
	public AudioClip[] lineClearSound;
	public AudioClip cubeBackSound;
	public AudioClip refreshSound;
	public AudioClip rotateSound;
	public AudioClip warningSound;
	public AudioClip revertSound;
	public AudioClip startSound;
	public AudioClip gameOverSound;
	public AudioClip clickSound;
	public AudioClip giftSound;
	public AudioClip stageStartSound;
	public AudioClip stageClearSound;

	/// <summary>
	/// Plays ten pops 0.02 s apart. A negative num skips the line-clear sound. After one more wait
	/// it runs GameOverCheck and then BlockRevertSave, so the undo snapshot is taken after the
	/// board settles.
	/// </summary>
	IEnumerator PopSoundCoroutine(int num)
	{
		if (num >= 0)
		{
			LineClearSoundPlay(num);
		}
		for (int i = 0; i < 10; i++)
		{
			CubePopSoundPlay();
			yield return lineClearDelay;
		}
		yield return lineClearDelay;
		GameOverCheck();
		BlockRevertSave();
	}

	/// <summary>
	/// Same sequence as PopSoundCoroutine, with the camera zoomed in during the pops and zoomed out
	/// before the checks.
	/// </summary>
	IEnumerator PopSoundCoroutineZoomIn(int num)
	{
		if (num >= 0)
		{
			LineClearSoundPlay(num);
		}
		_cameraControl.ClearZoomIn();
		for (int i = 0; i < 10; i++)
		{
			CubePopSoundPlay();
			yield return lineClearDelay;
		}
		yield return lineClearDelay;
		_cameraControl.ClearZoomOut();
		GameOverCheck();
		BlockRevertSave();
	}

	public void CubeDownSoundPlay()
	{
		// PlayOneShot lets sounds overlap on the one shared AudioSource, so rapid pops do not cut
		// each other off.
		_audioSource.PlayOneShot(cubeDownSound);
	}

	public void CubePopSoundPlay()
	{
		_audioSource.PlayOneShot(cubePopSound);
	}

	/// <param name="num">have to set number higher than 0</param>
	public void LineClearSoundPlay(int num)
	{
		// Counts above 3 reuse the fourth clip, so four or more lines sound alike.
		if (num > 3)
			num = 3;
		_audioSource.PlayOneShot(lineClearSound[num]);
	}

	public void CubeBackSoundPlay()
	{
		_audioSource.PlayOneShot(cubeBackSound);
	}

	public void RefreshSoundPlay()
	{
		_audioSource.PlayOneShot(refreshSound);
	}

	public void RotateSoundPlay()
	{
		_audioSource.PlayOneShot(rotateSound);
	}

	public void WarningSoundPlay()
	{
		_audioSource.PlayOneShot(warningSound);
	}

	public void RevertSoundPlay()
	{
		_audioSource.PlayOneShot(revertSound);
	}

	public void StartSoundPlay()
	{
		_audioSource.PlayOneShot(startSound);
	}

	public void GameOverSoundPlay()
	{
		_audioSource.PlayOneShot(gameOverSound);
	}

	public void ClickSoundPlay()
	{
		_audioSource.PlayOneShot(clickSound);
	}

	public void GiftSoundPlay()
	{
		_audioSource.PlayOneShot(giftSound);
	}

	public void StageStartSoundPlay()
	{
		_audioSource.PlayOneShot(stageStartSound);
	}

	public void StageClearSoundPlay()
	{
		_audioSource.PlayOneShot(stageClearSound);
	}

	#endregion
}
