// Stands in for the game's two Unity scenes (Start, Game): builds in code the objects they held, as far as the scripts reach them.
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Builds the Start and Game scenes from code. The static fields carry the managers from one build
/// step to the next inside BuildGame, so the step order matters: BuildManagers fills gm, ui, stage,
/// cameraControl and gridOnOff before the other steps use them. BuildBoard sets gm.gridPos before
/// BuildGameUi hangs the tutorial block on it. BuildGameUi and BuildStageScreen create the texts
/// that BuildLanguage then collects.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Shapes sizes the blocks in each slot, the per-theme palettes (four shades a shape),
	/// cubeColorNumValue and moveCenterPos. Stages is the number of stage buttons, twenty a page
	/// over fifteen pages.
	/// </summary>
	const int Shapes = 29;
	const int Themes = 7;
	const int Slots = 6;
	const int Stages = 300;

	/// <summary>
	/// Each BuildGame call overwrites these, so they always point at the objects of the latest Game
	/// scene build.
	/// </summary>
	static GameManager gm;
	static UIManager ui;
	static StageManager stage;
	static LanguageManager language;
	static CameraControl cameraControl;
	static InAppPurchaser purchaser;
	static HeyzapManager heyzap;
	static GridOnOff gridOnOff;

	public static void BuildStart()
	{
		// The two logos start inactive. Player.Show prints the index of the first active one, or
		// -1 while neither is on.
		StartSceneObject start = Make<StartSceneObject>("StartSceneObject", null);
		start.logo = Objs("Logo_", 2, start.transform, false);
	}

	public static void BuildGame()
	{
		// The GameManager comes first: the other scripts find it by its tag when they awake.
		GameObject managerObject = Obj("GameManager", null);
		managerObject.tag = "GameManager";
		gm = managerObject.AddComponent<GameManager>();
		gm._audioSource = managerObject.AddComponent<AudioSource>();
		// Must run before everything below: it creates the managers and the camera that later
		// steps assign into (stage in BuildColours, cameraControl and gridOnOff in BuildBoard).
		BuildManagers();
		BuildColours();
		BuildSounds();
		BuildPrefabs();
		BuildBoard();
		Transform cameraCanvas = Make<CanvasScaler>("CameraCanvas", null).transform;
		Transform worldCanvas = Make<CanvasScaler>("WorldCanvas", null).transform;
		// Index 0 is the camera canvas and index 1 the world canvas. The same two transforms go to
		// CameraControl below.
		ui._canvasScaler = new CanvasScaler[] { cameraCanvas.GetComponent<CanvasScaler>(), worldCanvas.GetComponent<CanvasScaler>() };
		cameraControl.cameraCanvas = cameraCanvas;
		cameraControl.worldCanvas = worldCanvas;
		BuildPieces(worldCanvas);
		BuildGameUi(cameraCanvas);
		BuildWindows(cameraCanvas);
		BuildStageScreen(cameraCanvas);
		BuildLanguage(cameraCanvas);
	}

	static void BuildManagers()
	{
		ui = Make<UIManager>("UIManager", null);
		stage = Make<StageManager>("StageManager", null);
		language = Make<LanguageManager>("LanguageManager", null);
		purchaser = Make<InAppPurchaser>("InAppPurchaser", null);
		heyzap = Make<HeyzapManager>("HeyzapManager", null);
		gridOnOff = Make<GridOnOff>("GridOnOff", null);
		// One chained assignment gives all six managers created above the same GameManager.
		ui._gameManager = stage._gameManager = language._gameManager = purchaser._gameManager = heyzap._gameManager = gridOnOff._gameManager = gm;
		gm._uiManager = ui;
		gm._stageManager = stage;
		gm._heyzapManager = heyzap;
		// SaveManager is wired both ways: the GameManager holds it and it holds the GameManager.
		gm._saveManager = Make<SaveManager>("SaveManager", null);
		gm._saveManager._gameManager = gm;
		gm._gameCenterControl = Make<GameCenterControl>("GameCenterControl", null);
		gm._googlePlayManager = Make<GooglePlayManager>("GooglePlayManager", null);
		gm._appsFlyerManager = Make<AppsFlyerManager>("AppsFlyerManager", null);
		gm._appsFlyerManager.androidID = gm._appsFlyerManager.iosID = "YOUR_APPSFLYER_KEY";
		gm._flurryManager = Make<TORVONO.FlurryManager>("FlurryManager", null);
		gm._flurryManager.androidID = "YOUR_FLURRY_ANDROID_KEY";
		gm._flurryManager.iosID = "YOUR_FLURRY_IOS_KEY";
		Make<PushManager>("PushManager", null);
		gm._uniShare = Make<UniShare>("UniShare", null);
		ui._nativeShareManager = Make<NativeShareManager>("NativeShareManager", null);
		ui._nativeShareManager._uniShare = gm._uniShare;
		gm.objectBox = Obj("ObjectBox", null).transform;

		// The camera with its zoom animator; CameraControl works on it.
		GameObject cameraObject = Obj("Main Camera", null);
		Camera camera = cameraObject.AddComponent<Camera>();
		// The camera is orthographic-sized at 10 world units. The board cells one unit apart and
		// the piece slots below it are laid out in the same units.
		camera.orthographicSize = 10f;
		ui._camera = camera;
		cameraControl = cameraObject.AddComponent<CameraControl>();
		cameraControl._camera = camera;
		cameraControl._cameraAnimator = cameraObject.AddComponent<Animator>();
		cameraControl._gridOnOff = gridOnOff;
		gm._cameraControl = cameraControl;

		// The background: its animator's height drives the theme gradient (GameManager.FixedUpdate).
		GameObject back = Obj("BackAnimator", null);
		ui.backAniomator = back.AddComponent<Animator>();
		gm.backAnimator = back.transform;
		gm.backSpriteRenderer = new SpriteRenderer[] { Make<SpriteRenderer>("Background", back.transform) };
		gm.colorChangeSprite_1 = new SpriteRenderer[] { Make<SpriteRenderer>("ColorChange_1", back.transform) };
		gm.colorChangeSprite_2 = new SpriteRenderer[] { Make<SpriteRenderer>("ColorChange_2", back.transform) };
		// Only one music source. Player.Show reports sound as off when soundSource[0] is muted.
		ui.soundSource = new AudioSource[] { Make<AudioSource>("Music", null) };
	}

	// Seven themes of plain colours: each piece shape its own hue, four shades of it.
	static void BuildColours()
	{
		// One 116-entry palette per theme (29 shapes × 4 shades), each built by Palette with the
		// hue wheel turned by theme/7.
		gm.cubeColor_0 = Palette(0);
		gm.cubeColor_1 = Palette(1);
		gm.cubeColor_2 = Palette(2);
		gm.cubeColor_3 = Palette(3);
		gm.cubeColor_4 = Palette(4);
		gm.cubeColor_5 = Palette(5);
		gm.cubeColor_6 = Palette(6);
		// The current palette and gradient start as theme 1's.
		gm.cubeColor = Palette(1);
		// Identity mapping: shape i uses colour group i, so its shades sit at cubeColor[i*4] to
		// cubeColor[i*4+3].
		gm.cubeColorNumValue = new int[Shapes];
		for (int i = 0; i < Shapes; i++)
			gm.cubeColorNumValue[i] = i;
		gm.backGradientColor_0 = BackGradient(0);
		gm.backGradientColor_1 = BackGradient(1);
		gm.backGradientColor_2 = BackGradient(2);
		gm.backGradientColor_3 = BackGradient(3);
		gm.backGradientColor_4 = BackGradient(4);
		gm.backGradientColor_5 = BackGradient(5);
		gm.backGradientColor_6 = BackGradient(6);
		gm.backGradientColor = BackGradient(1);
		gm.backSprite = new Sprite[Themes];
		gm.stageCubeColor = new Color[Themes];
		for (int t = 0; t < Themes; t++)
		{
			// Sprites carry only a name. Player.Show prints backSpriteRenderer[0].sprite.name as
			// the theme, e.g. "back_3".
			gm.backSprite[t] = new Sprite { name = "back_" + t };
			// The stage cube colour of theme t is hue t/7 at half brightness. For t = 0, Hue(0,
			// 0.5) gives (0.5, 0, 0).
			gm.stageCubeColor[t] = Hue(t / (float)Themes, 0.5f);
		}
		gm.cubeShadowColor = new Color(0.2f, 0.2f, 0.2f, 0.4f);
		gm.cubeReviewColor = new Color(1f, 1f, 1f, 0.5f);
		// Stage blocks start in theme 1's stage colour, matching the theme 1 palette chosen above.
		gm.stageBlockColor = gm.stageCubeColor[1];
		stage.nonClearColor = new Color(0.4f, 0.4f, 0.4f, 1f);
		stage.toggleOffColor = new Color(1f, 1f, 1f, 0.3f);
	}

	static Color[] Palette(int theme)
	{
		// Entry i*4+j is shape i, shade j. The brightness steps 1, 0.85, 0.7 and 0.55 as j goes 0
		// to 3. For theme 0, shape 0, shade 2: Hue(0, 0.7) gives (0.7, 0, 0).
		Color[] colors = new Color[Shapes * 4];
		for (int i = 0; i < Shapes; i++)
		{
			for (int j = 0; j < 4; j++)
				colors[i * 4 + j] = Hue(i / (float)Shapes + theme / (float)Themes, 1f - 0.15f * j);
		}
		return colors;
	}

	static Color[] BackGradient(int theme)
	{
		// Eight hues 1/24 of the wheel apart, starting at theme/7. For theme 0 they run from hue 0
		// to 7/24, red toward green, all at brightness 0.85.
		Color[] colors = new Color[8];
		for (int k = 0; k < colors.Length; k++)
			colors[k] = Hue(theme / (float)Themes + k / 24f, 0.85f);
		return colors;
	}

	// A plain colour of hue h (0-1, wrapping) at the given brightness.
	static Color Hue(float h, float brightness)
	{
		// Keeps only the fraction, so 1.2 becomes 0.2 and -0.1 becomes 0.9. Each channel is then a
		// triangle over the six sextants of the wheel.
		h -= (float)Math.Floor(h);
		// Trace: h = 0 gives r = 1, g = 0, b = 0 (red); h = 1/3 gives 0, 1, 0 (green); h = 2/3
		// gives 0, 0, 1 (blue). In between, two channels blend.
		float r = Clamp01(Math.Abs(h * 6f - 3f) - 1f);
		float g = Clamp01(2f - Math.Abs(h * 6f - 2f));
		float b = Clamp01(2f - Math.Abs(h * 6f - 4f));
		return new Color(r * brightness, g * brightness, b * brightness, 1f);
	}

	static float Clamp01(float value)
	{
		return value < 0f ? 0f : (value > 1f ? 1f : value);
	}

	static void BuildSounds()
	{
		gm.cubeDownSound = Clip("cubeDown");
		gm.cubePopSound = Clip("cubePop");
		// Four line-clear clips in an array, so the game can pick one by index.
		gm.lineClearSound = new AudioClip[] { Clip("lineClear_0"), Clip("lineClear_1"), Clip("lineClear_2"), Clip("lineClear_3") };
		gm.cubeBackSound = Clip("cubeBack");
		gm.refreshSound = Clip("refresh");
		gm.rotateSound = Clip("rotate");
		gm.warningSound = Clip("warning");
		gm.revertSound = Clip("revert");
		gm.startSound = Clip("start");
		gm.gameOverSound = Clip("gameOver");
		gm.clickSound = Clip("click");
		gm.giftSound = Clip("gift");
		gm.stageStartSound = Clip("stageStart");
		gm.stageClearSound = Clip("stageClear");
	}

	static AudioClip Clip(string name)
	{
		// A clip here holds only a name; nothing is loaded or played from a file.
		return new AudioClip { name = name };
	}

	// Prefabs are active objects under an inactive holder, as a prefab asset lies outside the scene:
	// their copies (Instantiate makes them at the root) come alive at once, as in Unity.
	static void BuildPrefabs()
	{
		// The holder is inactive while its children stay active. Copies made from a child are
		// therefore live at once, while the child itself never updates.
		Transform prefabs = Obj("Prefabs", null, 0f, 0f, false).transform;
		CubeControl cube = Make<CubeControl>("Cube", prefabs);
		cube.cubeSprite = FourSprites(cube.transform);
		gm.cubePrefab = cube.gameObject;
		CubeReviewControl review = Make<CubeReviewControl>("CubeReview", prefabs);
		review.cubeSprite = FourSprites(review.transform);
		gm.cubeReviewPrefab = review.gameObject;
		gm.cubeShadowPrefab = Make<SpriteRenderer>("CubeShadow", prefabs).gameObject;
		gm.stageCubePrefab = Make<SpriteRenderer>("StageCube", prefabs).gameObject;
		gm.guideReviewPrefab = Make<SpriteRenderer>("GuideReview", prefabs).gameObject;

		// The grid checker visits the 13 neighbour slots that the shapes use, in cells.
		GridChecker checker = Make<GridChecker>("GridChecker", prefabs);
		// Radius 0.3 is under half a cell, so a checker placed on a cell centre overlaps only that
		// cell's collider.
		checker.gameObject.AddComponent<CircleCollider2D>().radius = 0.3f;
		// Index 0 is the cell itself. Indexes 1-8 ring it, starting right and turning through
		// below, left and above. Indexes 9-12 lie two cells away on each axis. Each GridControl's
		// 13-slot array at BuildBoard matches these indexes.
		int[] slotX = { 0, 1, 1, 0, -1, -1, -1, 0, 1, 2, 0, -2, 0 };
		int[] slotY = { 0, 0, -1, -1, -1, 0, 1, 1, 1, 0, -2, 0, 2 };
		checker.gridPos = new Vector2[slotX.Length];
		for (int i = 0; i < slotX.Length; i++)
			checker.gridPos[i] = new Vector2(slotX[i], slotY[i]);
		gm.gridCheckerPrefab = checker.gameObject;

		// The explode effect is the only prefab given an EffectManager. The hammer review is a
		// bare self-deactivating effect.
		GameObject explode = Effect("ExplodeEffect", prefabs, true);
		explode.AddComponent<EffectManager>();
		gm.explodeEffectPrefab = explode;
		gm.hammerReviewPrefab = Effect("HammerReview", prefabs, true);
	}

	// A particle effect that turns itself off when its particles are done.
	static GameObject Effect(string name, Transform parent, bool active)
	{
		GameObject effect = Obj(name, parent, 0f, 0f, active);
		effect.AddComponent<ParticleSystem>();
		effect.AddComponent<CFX_AutoDestructShuriken>().OnlyDeactivate = true;
		return effect;
	}

	static SpriteRenderer[] FourSprites(Transform parent)
	{
		// The children are named "0" to "3" by index. The cube, the cube review and each move
		// block get one such set.
		SpriteRenderer[] sprites = new SpriteRenderer[4];
		for (int i = 0; i < sprites.Length; i++)
			sprites[i] = Make<SpriteRenderer>(i.ToString(), parent);
		return sprites;
	}

	// The board: cells "0"-"99" at (column, -row), cell = row * 10 + column, on layer 8.
	static void BuildBoard()
	{
		// The board sits 1.2 units above the origin, so its top row is at y = 1.2 and its bottom
		// row nine units lower.
		Transform grid = Obj("Grid", null, 0f, 1.2f).transform;
		gm.gridPos = grid;
		gm.gridMoveAnimator = grid.gameObject.AddComponent<Animator>();
		cameraControl.gridTransform = grid;
		gm.gridBase = new SpriteRenderer[] { Make<SpriteRenderer>("GridBase", grid) };
		gm.gridEffect = Make<SpriteRenderer>("GridEffect", grid, false);
		gm.gridTransform = new Transform[100];
		gm._gridControl = new GridControl[100];
		gridOnOff._gridControlColl = new PolygonCollider2D[100];
		for (int i = 0; i < 100; i++)
		{
			// Worked example: cell 37 is at local (7, -3), row 3, column 7. Player.Show reads
			// _gridControl[row*10+column], and Player.Drag takes the cell number as the index into
			// gridTransform.
			GameObject cell = Obj(i.ToString(), grid, i % 10, -(i / 10));
			cell.layer = 8;
			gm.gridTransform[i] = cell.transform;
			gm._gridControl[i] = cell.AddComponent<GridControl>();
			// Thirteen neighbour slots, one per GridChecker offset. They start empty and are
			// filled in by the game scripts.
			gm._gridControl[i]._gridControl = new GridControl[13];
			gridOnOff._gridControlColl[i] = cell.AddComponent<PolygonCollider2D>();
		}
		// Only sized here; every entry starts null.
		gm.stageCubeSpriteRenderer = new SpriteRenderer[100];

		// Every neighbour slot off the board points at this always-full cell.
		gm.cubeOffGridControl = Make<GridControl>("CubeOffGrid", grid);
		gm.cubeOffGridControl.cubeOn = true;
		gm.cubeOffGridControl._gridControl = new GridControl[13];

		// The outline around the board: dropping a piece there sends it back.
		GameObject outLine = Obj("OutLine", grid, -3f, 3f);
		outLine.tag = "OutLine";
		outLine.layer = 8;
		gm.outLineGrid = outLine.AddComponent<GridControl>();
		gm.outLineGrid._gridControl = new GridControl[1];
		outLine.AddComponent<PolygonCollider2D>();
		// Until a drag passes over a cell, the selected cell is the outline.
		gm.selectedGridControl = gm.outLineGrid;
	}

	// Six piece slots below the board: base > joystick > move centre > move box > one block per shape.
	static void BuildPieces(Transform worldCanvas)
	{
		Transform root = Obj("JoystickBase", worldCanvas).transform;
		cameraControl.joystickBase = root;
		gm.joystickBase = new GameObject[Slots];
		gm.joystick = new Image[Slots];
		gm.joystickMoveCenter = new RectTransform[Slots];
		gm.joystickMoveBox = new GameObject[Slots];
		gm._moveBlockControl = new MoveBlockControl[Slots * Shapes];
		GameObject[][] blocks = new GameObject[Slots][];
		for (int k = 0; k < Slots; k++)
		{
			// Slot k sits at x = -4, 0 or 4 by k % 3, and at y = -14 for k < 3 or -18 otherwise.
			// Only slots 0-2 start active, and Player.Drag refuses a slot whose base is not
			// active.
			gm.joystickBase[k] = Obj("JoystickBase_" + k, root, -4f + 4f * (k % 3), -14f - 4f * (k / 3), k < 3);
			gm.joystick[k] = Ui<Image>("Joystick", gm.joystickBase[k].transform);
			gm.joystickMoveCenter[k] = Rect("MoveCenter", gm.joystick[k].transform);
			// The box named "0" under MoveCenter is what Player.Drag moves. BoxesBack resets it to
			// localPosition zero.
			GameObject box = Obj("0", gm.joystickMoveCenter[k]);
			box.tag = "MoveBlock";
			box.AddComponent<CircleCollider2D>().radius = 0.3f;
			gm.joystickMoveBox[k] = box;
			blocks[k] = new GameObject[Shapes];
			for (int s = 0; s < Shapes; s++)
			{
				// MoveBlockControl reads its shape id from its holder's parent, the block.
				blocks[k][s] = Obj(s.ToString(), box.transform, 0f, 0f, s == 0);
				Transform holder = Obj("Cube", blocks[k][s].transform).transform;
				MoveBlockControl control = Make<MoveBlockControl>("Block", holder);
				FourSprites(control.transform);
				// Flat index k * 29 + s. For example, slot 2, shape 5 is entry 63.
				gm._moveBlockControl[k * Shapes + s] = control;
			}
		}
		// The same per-slot block arrays are also exposed as one field per slot.
		gm.joystickBlock_0 = blocks[0];
		gm.joystickBlock_1 = blocks[1];
		gm.joystickBlock_2 = blocks[2];
		gm.joystickBlock_3 = blocks[3];
		gm.joystickBlock_4 = blocks[4];
		gm.joystickBlock_5 = blocks[5];
		gm.joystickGuideGlow = new GameObject[3];
		stage.joystickLayoutElement = new LayoutElement[3];
		// Guide glows belong to slots 0-2. LayoutElements go on slots 3-5 (i + 3), one paired with
		// each of the first three.
		for (int i = 0; i < 3; i++)
		{
			gm.joystickGuideGlow[i] = Obj("GuideGlow", gm.joystickBase[i].transform, 0f, 0f, false);
			stage.joystickLayoutElement[i] = gm.joystickBase[i + 3].AddComponent<LayoutElement>();
		}
		gm.moveCenterPos = new Vector2[Shapes];
		gm.moveBlockNum = new int[Slots];
		gm.guideBlockNum = new int[3];
		// Both masks start hidden. Player.Drag shows joystickMask for the length of a drag and
		// hides it after BlockDown.
		gm.joystickMask = Obj("JoystickMask", worldCanvas, 0f, 0f, false);
		gm.gameOverJoystickMask = Obj("GameOverJoystickMask", worldCanvas, 0f, 0f, false);

		// Each of these puts the piece boxes back on their slots.
		gm.BlockBackButton = Btn("BlockBackButton", root, () => { BoxesBack(); gm.CubeBackSoundPlay(); });
		gm.baseFalseButton = Btn("BaseFalseButton", root, BoxesBack);
		ui.blockResetButton = Btn("BlockResetButton", root, BoxesBack);
		ui.blockCenterSetButton = Btn("BlockCenterSetButton", root, null);
	}

	static void BoxesBack()
	{
		// Zero local position puts each box back on its slot's move centre.
		for (int k = 0; k < gm.joystickMoveBox.Length; k++)
			gm.joystickMoveBox[k].transform.localPosition = Vector3.zero;
	}

	// What the game screen shows: scores, items, combo, effects and the animated boxes (GAui).
	static void BuildGameUi(Transform canvas)
	{
		// topBox holds the four game UI boxes, 800 above the canvas centre. The joystick box sits
		// 700 below.
		ui.topBox = Rect("TopBox", canvas, 0f, 800f);
		ui.joysticBox = Rect("JoystickBox", canvas, 0f, -700f);
		cameraControl.joystickBox = ui.joysticBox;
		ui.shareImage = Rect("ShareImage", canvas);
		ui.shareImage.sizeDelta = new Vector2(800f, 1200f);
		ui.logoImage = Ui<Image>("LogoImage", canvas);
		ui.startLogo = Ui<Image>("StartLogo", canvas, false);
		// The count decides the names: with one item the name has no index, so levelGaui is
		// "Level" and not "Level0".
		ui.startGaui = Gauis("StartMenu_", 2, canvas);
		ui.gameGaui = Gauis("GameUi_", 4, ui.topBox);
		ui.gameOverGaui = Gauis("GameOver_", 2, canvas);
		ui.clearGaui = Gauis("StageClear_", 2, canvas);
		gm.levelGaui = Gauis("Level", 1, canvas)[0];
		gm.noMoreBlockGaui = Gauis("NoMoreBlock", 1, canvas)[0];
		gm.reviveHammer = Gauis("ReviveHammer_", 2, canvas);

		// Options and sign-in buttons of the start menu.
		Transform menu = ui.startGaui[0].transform;
		// Objs appends the index, giving names such as "ModeButton_0_0". The start menu's two
		// sound objects are Sound_0 and Sound_1.
		gm.modeButton_0 = Objs("ModeButton_0_", 1, menu, true);
		gm.modeButton_1 = Objs("ModeButton_1_", 1, menu, false);
		ui.googlePlayButton = Objs("GooglePlayButton_", 1, menu, false);
		ui.gameCenterButton = Objs("GameCenterButton_", 1, menu, true);
		ui.soundOnOff = Objs("Sound_", 2, menu, true);
		gm.centerButton = Uis<Image>("CenterButton_", 1, menu);
		gm.centerColorText = Uis<Text>("CenterText_", 1, menu);

		// Score (endless only), level labels, items.
		gm.scoreLabel = new Text[] { Label("Score", ui.gameGaui[0].transform, "0"), Label("GameOverScore", ui.gameOverGaui[0].transform, "0") };
		gm._scoreLabelAnimator = gm.scoreLabel[0].gameObject.AddComponent<Animator>();
		gm.bestScoreLabel = Label("BestScore", ui.gameOverGaui[0].transform, "0");
		gm.reviveButton = Obj("ReviveButton", ui.gameOverGaui[1].transform);
		stage.stageLabel = new Text[] { Label("StageLabel", gm.levelGaui.transform, ""), Label("StageLabelTop", ui.gameGaui[1].transform, "") };
		Transform items = ui.gameGaui[2].transform;
		// Four item counts, which Player.Show prints in order. The four use buttons follow the
		// same order: hammer, rotate, refresh, revert.
		gm.itemCountLabel = Uis<Text>("ItemCount_", 4, items);
		gm.ItemUseButton = new Button[] {
			Btn("HammerButton", items, () => { gm.HammerReview(true); ui.OpenWindowSet(6); }),
			Btn("RotateButton", items, () => { gm.RotateButtonClick(); ui.OpenWindowSet(7); }),
			Btn("RefreshButton", items, gm.BlockReset),
			Btn("RevertButton", items, gm.BlockRevert) };
		gm.hammerMask = Obj("HammerMask", items);
		gm.hammerLeftMask = Obj("HammerLeftMask", items);
		gm.revertButtonMask = Obj("RevertButtonMask", items);
		gm.revertButtonCountMask = Obj("RevertButtonCountMask", items);
		gm.joystickBaseColorImage = Uis<Image>("ItemBarImage_", 1, items);
		gm.joystickBaseColorText = Uis<Text>("ItemBarText_", 1, items);
		gm.joystickBaseColorOutLine = new Outline[] { gm.joystickBaseColorText[0].gameObject.AddComponent<Outline>() };
		gm.colorMask = Ui<Image>("ColorMask", canvas);

		// Line clears: the combo words, the combo box and the confetti.
		gm.comboBox = Ui<RectTransform>("ComboBox", canvas, false).gameObject;
		gm.comboLabel = Uis<Text>("ComboLabel_", 2, gm.comboBox.transform);
		// These four combo words are also the first four texts that LanguageManager gets in
		// BuildLanguage.
		gm.comboStringText = new Text[] { Label("ComboText_0", canvas, "Good"), Label("ComboText_1", canvas, "Great"), Label("ComboText_2", canvas, "Excellent"), Label("ComboText_3", canvas, "Amazing") };
		// 21 empty strings; the array length is what the game scripts index against.
		gm.comboString = new string[21];
		for (int i = 0; i < gm.comboString.Length; i++)
			gm.comboString[i] = "";
		gm.confetti = new GameObject[3];
		gm.confettiEffect = new ParticleSystem[3];
		for (int i = 0; i < gm.confetti.Length; i++)
		{
			// Confetti effects start inactive, and each keeps its ParticleSystem in the parallel
			// array.
			gm.confetti[i] = Effect("Confetti_" + i, canvas, false);
			gm.confettiEffect[i] = gm.confetti[i].GetComponent<ParticleSystem>();
		}

		// Stage 1's hint hand and its cube.
		stage.tutorialBlock = Obj("TutorialBlock", gm.gridPos, 0f, 0f, false);
		gm.tutorialCube = new SpriteRenderer[] { Make<SpriteRenderer>("TutorialCube", stage.tutorialBlock.transform) };
		gm.tutorialCubeShadow = new SpriteRenderer[] { Make<SpriteRenderer>("TutorialCubeShadow", stage.tutorialBlock.transform) };
	}

	// Windows and their buttons; each back-key button returns to the window it leads back to
	// (0 start menu, 1 game, 2 pause, 3 game over, 4 quit, 5 option, 6 hammer, 7 rotate, 8 shop, 9 theme,
	// 10 gift, 11 stage screen, 12 stage clear, 13 rate, 14 gift check, 15 language, 16 permission).
	static void BuildWindows(Transform canvas)
	{
		// The pause window is a single GAui and starts inactive. The pause and close buttons below
		// toggle the same object.
		GameObject pauseWindow = Ui<GAui>("PauseWindow", canvas, false).gameObject;
		ui.pauseGaui = new GAui[] { pauseWindow.GetComponent<GAui>() };
		ui.quitWindow = Obj("QuitWindow", canvas, 0f, 0f, false);
		ui.rateWindow = Obj("RateWindow", canvas, 0f, 0f, false);
		ui.permissionWindow = Obj("PermissionWindow", canvas, 0f, 0f, false);
		ui.touchMask = Obj("TouchMask", canvas, 0f, 0f, false);
		TouchMaskManager touchMask = ui.touchMask.AddComponent<TouchMaskManager>();
		// The touch mask is given half a second as its _leftTime and a link back to the UIManager.
		touchMask._leftTime = 0.5f;
		touchMask._uiManager = ui;

		// Gift: the box that drops in, its window and the check window.
		gm.gift = Obj("Gift", gm.objectBox, 0f, -15f, false);
		gm.giftWindow = Obj("GiftWindow", canvas, 0f, 0f, false);
		gm.giftItem = Objs("GiftItem_", 4, gm.giftWindow.transform, false);
		gm.giftCheckWindow = Obj("GiftCheckWindow", canvas, 0f, 0f, false);
		gm.giftItem2 = Objs("GiftItem2_", 4, gm.giftCheckWindow.transform, false);
		// The gift window's button hands out the gift through GameManager.GiftGet.
		heyzap.giftButton = Btn("GiftButton", gm.giftWindow.transform, gm.GiftGet);

		// Hammer window: one mask and one animator per band.
		Transform hammerWindow = Obj("HammerWindow", canvas).transform;
		// Six masks and six animators, index-matched for the hammer bands.
		gm.hammerButtonMask = Objs("HammerButtonMask_", 6, hammerWindow, false);
		gm.hammerAnimator = Uis<Animator>("HammerAnimator_", 6, hammerWindow);

		// Stage clear / fail window.
		Transform clear = ui.clearGaui[0].transform;
		gm.nextButton = Obj("NextButton", clear);
		gm.clearLabel = Objs("ClearLabel_", 2, clear, false);

		// Shop.
		gm.shopWindowMask = Obj("ShopWindowMask", canvas, 0f, 0f, false);
		// Eight price labels, one per purchasable item, all under the shop mask.
		purchaser.price = Uis<Text>("Price_", 8, gm.shopWindowMask.transform);
		// Opening the shop shows the mask, asks the purchaser for prices and sets window 8. Its
		// back button undoes the mask and returns to window 1.
		ui.shopButton = Btn("ShopButton", canvas, () => { gm.shopWindowMask.SetActive(true); purchaser.GetPrice(); ui.OpenWindowSet(8); });
		ui.shopBackButton = Btn("ShopBackButton", gm.shopWindowMask.transform, () => { gm.shopWindowMask.SetActive(false); ui.OpenWindowSet(1); });

		// Themes: seven use/check buttons, five of them locked until a video opens them.
		Transform themeWindow = Obj("ThemeWindow", canvas).transform;
		gm.themeUseButton = Objs("ThemeUse_", Themes, themeWindow, true);
		gm.themeCheckButton = Objs("ThemeCheck_", Themes, themeWindow, false);
		// Five entries for themes 2-6. Themes 0 and 1 have only the use/check objects above.
		gm.themaUseButton = new Button[5];
		gm.themaUseButtonIcon = new GameObject[5];
		gm.themaOpenButton = new GameObject[5];
		for (int i = 0; i < 5; i++)
		{
			// Copied per iteration so each listener keeps its own theme. Capturing i would give
			// every button i's final value, 5, plus 2, which is 7.
			int theme = i + 2;
			gm.themaUseButton[i] = Btn("ThemaUse_" + i, themeWindow, () => ui.ThemeSet(theme));
			gm.themaUseButtonIcon[i] = Obj("Icon", gm.themaUseButton[i].transform, 0f, 0f, false);
			gm.themaOpenButton[i] = Obj("ThemaOpen_" + i, themeWindow);
		}

		// The back key's buttons.
		Transform back = Obj("BackButtons", canvas).transform;
		// Pause shows the window and sets window 2. Closing hides it and returns to 1.
		ui.pauseButton = Btn("PauseButton", back, () => { pauseWindow.SetActive(true); ui.OpenWindowSet(2); });
		ui.pauseWindowCloseButton = Btn("PauseWindowClose", back, () => { pauseWindow.SetActive(false); ui.OpenWindowSet(1); });
		ui.gameOverBackButton = Btn("GameOverBack", back, () => ui.OpenWindowSet(0));
		ui.quitWindowBackButton = Btn("QuitWindowBack", back, () => { ui.quitWindow.SetActive(false); ui.OpenWindowSet(0); });
		ui.optionBackButton = Btn("OptionBack", back, () => ui.OpenWindowSet(0));
		ui.hammerBackButton = Btn("HammerBack", back, () => { gm.HammerReview(false); ui.OpenWindowSet(1); });
		ui.rotateBackButton = Btn("RotateBack", back, () => ui.OpenWindowSet(1));
		ui.themeBackButton = Btn("ThemeBack", back, () => ui.OpenWindowSet(0));
		ui.giftWindowBack = Btn("GiftWindowBack", back, () => { gm.giftWindow.SetActive(false); ui.OpenWindowSet(1); });
		ui.stageWindowBackButton = Btn("StageWindowBack", back, () => ui.OpenWindowSet(0));
		ui.stageClearBackButton = Btn("StageClearBack", back, () => ui.OpenWindowSet(0));
		// The rate and permission windows return to whatever window was open before, not to a
		// fixed number.
		ui.rateWindowBackButton = Btn("RateWindowBack", back, () => { ui.rateWindow.SetActive(false); ui.PreviousOpenWindowLoad(); });
		ui.giftCheckButton = Btn("GiftCheck", back, () => { gm.giftCheckWindow.SetActive(false); ui.OpenWindowSet(1); });
		// Language leads back to window 5, the option window.
		ui.languageBackButton = Btn("LanguageBack", back, () => ui.OpenWindowSet(5));
		ui.permissionBackButton = Btn("PermissionBack", back, () => { ui.permissionWindow.SetActive(false); ui.PreviousOpenWindowLoad(); });
	}

	// The stage screen: 15 pages of 20 buttons, pages 1500 apart; page p shows with the box at x = 3000 - 1500p.
	static void BuildStageScreen(Transform canvas)
	{
		stage.stageGaui = Ui<GAui>("StageWindow", canvas, false);
		// The box starts at x = 3000, which by the header formula shows page 0.
		stage.stageBox = Rect("StageBox", stage.stageGaui.transform, 3000f, 0f);
		stage.stageBoxContents = new GameObject[15];
		stage.stageBoxToggle = Uis<Image>("Toggle_", 15, stage.stageGaui.transform);
		stage.stageStartButton = new Button[Stages];
		stage.stageStartButtonImage = new Image[Stages];
		stage.stageNumLabel = new Text[Stages];
		for (int p = 0; p < stage.stageBoxContents.Length; p++)
			stage.stageBoxContents[p] = Rect("Page_" + p, stage.stageBox, 1500f * p - 3000f, 0f).gameObject;
		for (int i = 0; i < Stages; i++)
		{
			int n = i % 20;
			// Twenty buttons a page in 4 columns × 5 rows, x from -300 to 300 and y from 400 to
			// -400. For example, i = 45 is page 2, n = 5, column 1, row 1 → (-100, 200), named
			// "Stage_46".
			RectTransform button = Rect("Stage_" + (i + 1), stage.stageBoxContents[i / 20].transform, -300f + 200f * (n % 4), 400f - 200f * (n / 4));
			stage.stageStartButton[i] = button.gameObject.AddComponent<Button>();
			stage.stageStartButtonImage[i] = button.gameObject.AddComponent<Image>();
			stage.stageNumLabel[i] = Label("Label", button, "");
		}
		// The current-stage marker is a child of the stage box, so it scrolls with the pages.
		stage.currentStageEffect = Rect("CurrentStageEffect", stage.stageBox);
		// The "Level" text is the last of the language texts collected in BuildLanguage.
		stage.levelLabelEmpty = Label("LevelLabel", canvas, "Level");
	}

	// Language window: ten language buttons (0 EN, 6 CN_S, 7 CN_T, 9 KO are used), fonts, and the texts it sets.
	static void BuildLanguage(Transform canvas)
	{
		Transform window = Obj("LanguageWindow", canvas).transform;
		language.backButton = Ui<Image>("BackButton", window);
		language.backButton.color = new Color(0.3f, 0.6f, 0.9f, 1f);
		// Ten buttons, each with a child text. The fonts only carry the names "font_0" to
		// "font_9".
		language.languageButton = Uis<Image>("Language_", 10, window);
		language.languageButtonText = new Text[10];
		language.font = new Font[10];
		for (int i = 0; i < 10; i++)
		{
			language.languageButtonText[i] = Label("Text", language.languageButton[i].transform, "");
			language.font[i] = new Font { name = "font_" + i };
		}
		Text[] combo = gm.comboStringText;
		// Player.Show prints these five texts in this order: the four combo words, then "Level".
		language.gameText = new Text[] { combo[0], combo[1], combo[2], combo[3], stage.levelLabelEmpty };
		// Size arrays match their text arrays in length and start at zero.
		language.textSize = new int[language.gameText.Length];
		// This is the same array as stage.stageLabel, not a copy. It holds the level label and the
		// top-bar stage label from BuildGameUi.
		language.fontChangeText = stage.stageLabel;
		language.fontChangeTextSize = new int[language.fontChangeText.Length];
		language.facebookButton = Objs("Facebook_", 1, window, true);
		language.weiboButton = Objs("Weibo_", 1, window, false);
	}

	// Object helpers.

	static GameObject Obj(string name, Transform parent, float x = 0f, float y = 0f, bool active = true)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
			go.transform.SetParent(parent, false);
		go.transform.localPosition = new Vector3(x, y, 0f);
		// Deactivated after parenting and positioning. Callers can make a whole subtree inactive
		// by passing false for its root only.
		if (!active)
			go.SetActive(false);
		return go;
	}

	static T Make<T>(string name, Transform parent, bool active = true) where T : Component
	{
		// The object always sits at its parent's origin; Obj is the helper to use when an offset
		// is needed.
		return Obj(name, parent, 0f, 0f, active).AddComponent<T>();
	}

	static GameObject[] Objs(string name, int count, Transform parent, bool active)
	{
		GameObject[] objects = new GameObject[count];
		for (int i = 0; i < count; i++)
			objects[i] = Obj(name + i, parent, 0f, 0f, active);
		return objects;
	}

	// A UI object: its transform is a RectTransform, as on a canvas.
	static RectTransform Rect(string name, Transform parent, float x = 0f, float y = 0f, bool active = true)
	{
		GameObject go = new GameObject(name);
		// The RectTransform is added before parenting, so SetParent and localPosition below act on
		// it.
		RectTransform rect = go.AddComponent<RectTransform>();
		if (parent != null)
			rect.SetParent(parent, false);
		rect.localPosition = new Vector3(x, y, 0f);
		if (!active)
			go.SetActive(false);
		return rect;
	}

	static T Ui<T>(string name, Transform parent, bool active = true) where T : Component
	{
		// Ui objects always start at the parent's origin. Rect is the helper to call directly when
		// an offset is needed, as in BuildGameUi and BuildStageScreen.
		return Rect(name, parent, 0f, 0f, active).gameObject.AddComponent<T>();
	}

	static T[] Uis<T>(string name, int count, Transform parent) where T : Component
	{
		T[] items = new T[count];
		// Always active, named prefix plus index.
		for (int i = 0; i < count; i++)
			items[i] = Ui<T>(name + i, parent);
		return items;
	}

	// GAui boxes start hidden: the scripts show them (SetActive, MoveIn) when their turn comes.
	static GAui[] Gauis(string name, int count, Transform parent)
	{
		GAui[] items = new GAui[count];
		for (int i = 0; i < count; i++)
			items[i] = Ui<GAui>(count == 1 ? name : name + i, parent, false);
		return items;
	}

	static Text Label(string name, Transform parent, string text)
	{
		Text label = Ui<Text>(name, parent);
		label.text = text;
		// Every label gets font size 40 along with its starting text.
		label.fontSize = 40;
		return label;
	}

	static Button Btn(string name, Transform parent, UnityAction onClick)
	{
		Button button = Ui<Button>(name, parent);
		// A null action leaves the button with no listener; clicking it does nothing.
		if (onClick != null)
			button.onClick.AddListener(onClick);
		return button;
	}
}
