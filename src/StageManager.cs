/*
 * Drives the stage-select screen: Start loads the stage table from CSV, numbers each button, wires
 * it to StageModeStart and colours buttons by progress. Progress is read each time as the stored
 * CLEAR_STAGE value minus 123, the count of playable stages (1 with the default). Buttons sit on a
 * sliding box of 20-stage pages; StageButtonPosSet jumps to the newest page, StageBoxMove slides
 * one page, and both end in ToggleSet. MakeStageBlock reads the same table to place cubes and set
 * up joysticks.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class StageManager : MonoBehaviour {

	public GameManager _gameManager;

	private string cellValue;
	/// <summary>
	/// Filled in Start, so MakeStageBlock needs Start to have run first.
	/// </summary>
	private List<Dictionary<string, object>> data;

	public Button[] stageStartButton;
	public Image[] stageStartButtonImage;
	public Text[] stageNumLabel;

	public GAui stageGaui;

	private float buttonColorNum;

	public Transform currentStageEffect;

	public Color nonClearColor;

	void Start () 
	{
		data = CSVReader.Read("StageData");

		for(int i = 0; i < stageNumLabel.Length; i++)
		{
			stageNumLabel[i].text = (i + 1).ToString();
			StageButtonNumSet(i);
		}

		StageButtomColorSet();
	}

	private void StageButtonNumSet(int num)
	{
		// Buttons are 0-based but stages start at 1, so button 0 starts stage 1.
		int stageNumSetNum = num + 1;

		stageStartButton[num].onClick.AddListener(() => StageModeStart(stageNumSetNum));
	}


	public void StageButtomColorSet()
	{
		for(int i = 0; i < stageStartButtonImage.Length; i++)
		{
			if(i < CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("CLEAR_STAGE", 124) - 123)
			{
				// Strips whole units so the value lands in 0..1: i = 100 gives 2.5, the >2 branch
				// subtracts 2, leaving 0.5; i = 80 gives exactly 2.0, so only the >1 branch fires,
				// leaving 1.0.
				buttonColorNum = i / 40f;

				if(buttonColorNum > 7)
				{
					buttonColorNum--;buttonColorNum--;buttonColorNum--;buttonColorNum--;
					buttonColorNum--;buttonColorNum--;buttonColorNum--;
				}
				else if(buttonColorNum > 6)
				{
					buttonColorNum--;buttonColorNum--;buttonColorNum--;buttonColorNum--;
					buttonColorNum--;buttonColorNum--;
				}
				else if(buttonColorNum > 5)
				{
					buttonColorNum--;buttonColorNum--;buttonColorNum--;buttonColorNum--;
					buttonColorNum--;
				}
				else if(buttonColorNum > 4)
				{
					buttonColorNum--;buttonColorNum--;buttonColorNum--;buttonColorNum--;
				}
				else if(buttonColorNum > 3)
				{
					buttonColorNum--;buttonColorNum--;buttonColorNum--;
				}
				else if(buttonColorNum > 2)
				{
					buttonColorNum--;buttonColorNum--;
				}
				else if(buttonColorNum > 1)
				{
					buttonColorNum--;
				}

				stageStartButtonImage[i].color = _gameManager.g.Evaluate(buttonColorNum);
			}
			else
			{
				stageStartButtonImage[i].color = nonClearColor;
			}
		}

		// Marks the newest playable stage; a playable count of 1 puts the effect on button 0.
		currentStageEffect.position = stageStartButton[CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("CLEAR_STAGE", 124) - 123 - 1]
								.transform.position;
	}


	public int test;

	public void StageButtonPosSet()
	{
		StageButtomColorSet();

		Debug.Log((CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("CLEAR_STAGE", 124) - 123 - 1) / 20);

		// Page is (playable - 1) / 20 in integer division, and x is (page - 2) * -1500: a count of
		// 45 gives page 2 and x 0, a count of 1 gives page 0 and x 3000.
		stageBox.localPosition = Vector3.right * 
								(((CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("CLEAR_STAGE", 124) - 123 - 1) / 20) - 2) * -1500;

		toggleNum = ((CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("CLEAR_STAGE", 124) - 123 - 1) / 20);

		ToggleSet();
	}


	int toggleNum;
	public Image[] stageBoxToggle;
	public Color toggleOffColor;
	public GameObject[] stageBoxContents;


	private void ToggleSet()
	{
		for(int i = 0; i < stageBoxToggle.Length; i++)
		{
			stageBoxToggle[i].color = toggleOffColor;
		}

		stageBoxToggle[toggleNum].color = Color.white;

		for(int i = 0; i < stageBoxContents.Length; i++)
		{
			stageBoxContents[i].SetActive(false);
		}

		stageBoxContents[toggleNum].SetActive(true);

		// Neighbouring pages stay active too; 14 is the last page index, matching the -18000 limit
		// in StageBoxMoveCoroutine.
		if(toggleNum > 0)
			stageBoxContents[toggleNum - 1].SetActive(true);

		if(toggleNum < 14)
			stageBoxContents[toggleNum + 1].SetActive(true);
	}


	public Text[] stageLabel;
	public Text levelLabelEmpty;
	public void StageNumSet()
	{
		for(int i = 0; i < stageLabel.Length; i++)
		{
			stageLabel[i].text = levelLabelEmpty.text + " " + _gameManager.stageNum.ToString();
		}
	}









	public void StageModeStart(int num)
	{
		// Locked stages only get a warning sound; nothing else changes.
		if(num > CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("CLEAR_STAGE", 124) - 123)
		{
			_gameManager.WarningSoundPlay();
			return;
		}

		_gameManager.ClickSoundPlay();


		_gameManager.GameModeSet(1);

		_gameManager.stageNum = num;

		_gameManager.GameStart();

		stageGaui.MoveOut();

		for(int i = 0; i < _gameManager._uiManager.startGaui.Length; i++)
		{
			_gameManager._uiManager.startGaui[i].MoveOut();
		}
	}

	public GameObject tutorialBlock;

	public void MakeStageBlock(int num)
	{
		for(int i = 0; i < _gameManager._gridControl.Length; i++)
		{
			// Grid cells start at table row 7; a "1" activates the pooled cube with the same index
			// and marks its cell occupied.
			cellValue = data[i + 7]["STAGE" + num.ToString()].ToString();

			if(cellValue == "1")
			{
				GameManager.stageCubePool[i].SetActive(true);
				_gameManager._gridControl[i].cubeOn = true;
			}
		}

		_gameManager.GridNumSet();

		for(int i = 0; i < 6; i++)
		{
			cellValue = data[i]["STAGE" + num.ToString()].ToString();

			// Rows 3 to 5 also control joystick slots 0 to 2: "-1" removes the joystick and
			// collapses its slot to zero width, anything else widens it again.
			if(i > 2)
			{
				if(cellValue == "-1")
				{
					_gameManager.JoystickRemove(i);
					joystickLayoutElement[i - 3].preferredWidth = 0f;
				}
				else
				{
					joystickLayoutElement[i - 3].preferredWidth = 10000f;
				}
			}
			// Passing cellValue as an argument keeps each coroutine's value, since the field is
			// overwritten next pass.
			StartCoroutine(MakeBlockCoroutine(i, cellValue));
		}
	}

	private WaitForSeconds makeBlockDelay = new WaitForSeconds(0.01f);
	private IEnumerator MakeBlockCoroutine(int i, string cellValue)
	{
		yield return makeBlockDelay;

		// int.Parse throws on a non-numeric cell, so rows 0 to 5 must hold integers.
		_gameManager.StageBLockMake(i, int.Parse(cellValue));
	}

	public UnityEngine.UI.LayoutElement[] joystickLayoutElement;

	public RectTransform stageBox;
	private bool stageBoxMoving;
	public void StageBoxMove(bool right)
	{
		// Blocks a second slide until the running one finishes.
		if(stageBoxMoving)
			return;

		StartCoroutine(StageBoxMoveCoroutine(right));
	}


	private IEnumerator StageBoxMoveCoroutine(bool right)
	{
		stageBoxMoving = true;

		if(right)
		{
			// Twenty frames of 75 units make one 1500-unit page; slides stop at x -18000 (page 14)
			// and 3000 (page 0).
			if(stageBox.localPosition.x > -18000)
			{
				for(int i = 0; i < 20; i++)
				{
					stageBox.localPosition += Vector3.right * -75;

					yield return null;
				}
			}
		}
		else
		{
			if(stageBox.localPosition.x < 3000)
			{
				for(int i = 0; i < 20; i++)
				{
					stageBox.localPosition += Vector3.right * 75;

					yield return null;
				}
			}
		}
		
		
		stageBoxMoving = false;

		// Converts x back to a page: x -1500 gives (-1500 - 3000) / -1500 = 3.
		toggleNum = ((int)(stageBox.localPosition.x) - 3000) / -1500;
		ToggleSet();
	}
}
