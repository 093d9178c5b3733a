/*
 * Tests the camera handlers, the pooled explosion effects and the CFX effect scripts. Each test
 * first brings a game up through PlayerTest's helpers (StartEndless, Launch or LaunchToMenu), then
 * drives it with Run commands such as tapping a named handler, dragging a block to a cell or
 * waiting some seconds. It then reads fields back from the game and the effect objects. Some tests
 * change shared statics (Game.save, CFX_Demo_RotateCamera.rotating) and set them back before they
 * finish.
 */
using System;
using System.Reflection;
using UnityEngine;
using Xunit;

public class EffectTests : PlayerTest
{
	/// <summary>
	/// Passing true makes the search include inactive objects, so a deactivated object still counts
	/// and only a destroyed one drops out; that is how the tests tell the two apart.
	/// </summary>
	static bool Exists(GameObject go)
	{
		return Array.IndexOf(UnityEngine.Object.FindObjectsOfType(typeof(GameObject), true), go) >= 0;
	}

	/// <summary>
	/// The object is created inactive so the caller can add effect scripts before anything on it
	/// runs; duration is the particle system's cycle length, which the end-of-effect tests compare
	/// their waits against.
	/// </summary>
	static GameObject Effect(string name, float duration)
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		go.AddComponent<ParticleSystem>().duration = duration;
		return go;
	}

	/// <summary>
	/// Each handler is expected to set an animator bool of the same name, and the move offsets are
	/// expected to be added to the values that were there before cameraMove was set.
	/// </summary>
	[Fact]
	public void CameraHandlersSetTriggersAndOffsetFromBaselines()
	{
		StartEndless();
		CameraControl cam = Game._cameraControl;
		cam._cameraAnimator = new GameObject("Animator").AddComponent<Animator>();
		string[] calls = { "ZoomIn", "ZoomOut", "HalfZoomIn", "HalfZoomOut", "RevieZoomIn_0", "RevieZoomIn_1", "ClearZoomIn", "ClearZoomOut" };
		foreach (string call in calls)
		{
			// Handlers spelled RevieZoomIn_0 and RevieZoomIn_1 are expected to set bools spelled
			// ReviveZoomIn_0 and ReviveZoomIn_1; for every other name the replace changes nothing.
			string trigger = call.Replace("Revie", "Revive");
			Assert.False(cam._cameraAnimator.GetBool(trigger));
			Run("tap CameraControl." + call);
			Assert.True(cam._cameraAnimator.GetBool(trigger));
		}
		float size = cam._camera.orthographicSize;
		Vector3 grid = cam.gridTransform.position;
		Vector2 box = cam.joystickBox.anchoredPosition;
		cam.orthographicSize = 1f;
		cam.gridMoveValue = 2f;
		cam.joystickBoxMoveValue = 3f;
		cam.cameraMove = true;
		// With orthographicSize 1, gridMoveValue 2 and joystickBoxMoveValue 3, after the two waits
		// the camera size is expected to be one larger, the grid two lower and the box three
		// higher; the grid's x must stay where it was.
		Run("wait 0.1", "wait 0.1");
		Assert.Equal(size + 1f, cam._camera.orthographicSize);
		// Four decimal places of tolerance allow for float rounding in the moved positions.
		Assert.Equal(grid.y - 2f, cam.gridTransform.position.y, 4);
		Assert.Equal(box.y + 3f, cam.joystickBox.anchoredPosition.y, 4);
		Assert.Equal(grid.x, cam.gridTransform.position.x);
	}

	[Fact]
	public void JoystickBaseMovesBetweenCanvasesFromTheSecondCall()
	{
		StartEndless();
		CameraControl cam = Game._cameraControl;
		// The first JoystickZoomIn is expected to leave the joystick base under the world canvas;
		// only the second moves it to the camera canvas.
		Run("tap CameraControl.JoystickZoomIn");
		Assert.Same(cam.worldCanvas, cam.joystickBase.parent);
		Run("tap CameraControl.JoystickZoomIn");
		Assert.Same(cam.cameraCanvas, cam.joystickBase.parent);
		Run("tap CameraControl.JoystickZoomOut");
		Assert.Same(cam.worldCanvas, cam.joystickBase.parent);
	}

	[Fact]
	public void BoardCollidersSwitchAfterThreeCallsButNotWhileLoading()
	{
		StartEndless();
		PolygonCollider2D[] colls = Game._cameraControl._gridOnOff._gridControlColl;
		// The first three GridCollOff calls are expected to change nothing; the fourth turns the
		// board colliders off.
		for (int i = 0; i < 3; i++)
			Run("tap CameraControl.GridCollOff");
		Assert.True(colls[0].enabled);
		Run("tap CameraControl.GridCollOff");
		Assert.False(colls[99].enabled);
		Run("tap CameraControl.GridCollOn");
		Assert.True(colls[99].enabled);
		// A GridCollOff made while Game.save is true is expected not to switch the colliders;
		// Game.save is cleared straight after so later calls count normally.
		Game.save = true;
		Run("tap CameraControl.GridCollOff");
		Game.save = false;
		// Counted from that call, six more calls are expected to leave the colliders on and the
		// seventh to turn them off.
		for (int i = 0; i < 7; i++)
		{
			Assert.True(colls[50].enabled);
			Run("tap CameraControl.GridCollOff");
		}
		Assert.False(colls[50].enabled);
	}

	[Fact]
	public void ClearedCubesExplodeInTheirColourAndTheEffectsAreReused()
	{
		StartEndless();
		// The second round checks that the same pool entries, from index 0, are used again once
		// the first round's effects have ended.
		for (int round = 0; round < 2; round++)
		{
			// Filling cells 90 to 98 and dropping a block on 99 completes the run of cells 90 to
			// 99, which the ten effects below are expected to sit on.
			Fill(90, 91, 92, 93, 94, 95, 96, 97, 98);
			Game._gridControl[95].MakeCube(3);
			Game.StageBLockMake(0, 0);
			Run("drag 0 99", "wait 0.6");
			for (int i = 0; i < 10; i++)
			{
				GameObject effect = GameManager.explodeEffectPool[i];
				Assert.True(effect.activeSelf);
				Assert.Equal(Game._gridControl[90 + i].transform.position, effect.transform.position);
				// Cell 95 was made with MakeCube(3) and is expected to explode in cubeColor[12],
				// which fits a colour index of kind times four as used in the next test; every
				// other cell uses cubeColor[0].
				Assert.Equal(Game.cubeColor[i == 5 ? 12 : 0], effect.GetComponent<ParticleSystem>().startColor);
			}
			// Entry 10 staying inactive shows that exactly ten pool entries were used for the ten
			// cells.
			Assert.False(GameManager.explodeEffectPool[10].activeSelf);
			// By 2.1 seconds after the drop, all ten effects are expected to have switched
			// themselves off.
			Run("wait 1.5");
			for (int i = 0; i < 10; i++)
				Assert.False(GameManager.explodeEffectPool[i].activeSelf);
		}
	}

	[Fact]
	public void StageCubesExplodeInTheStageColour()
	{
		Launch();
		Run("wait 5");
		// The block about to be placed is expected to explode in cubeColor at its kind times four,
		// while the stage's own cubes use stageBlockColor.
		Color placed = Game.cubeColor[Game.moveBlockNum[0] * 4];
		Run("drag 0 45", "wait 0.6");
		Assert.Equal(Game.stageBlockColor, GameManager.explodeEffectPool[0].GetComponent<ParticleSystem>().startColor);
		Assert.Equal(placed, GameManager.explodeEffectPool[5].GetComponent<ParticleSystem>().startColor);
	}

	[Fact]
	public void FinishedEffectsEndThemselves()
	{
		LaunchToMenu();
		// Gone and Off have a one-second cycle; Loop runs 100 seconds, so only its stop script can
		// end it, at 1.2 seconds.
		GameObject gone = Effect("Gone", 1f), off = Effect("Off", 1f), loop = Effect("Loop", 100f);
		gone.AddComponent<CFX_AutoDestructShuriken>();
		off.AddComponent<CFX_AutoDestructShuriken>().OnlyDeactivate = true;
		loop.AddComponent<CFX_AutoStopLoopedEffect>().effectDuration = 1.2f;
		CFX_Demo_Translate move = loop.AddComponent<CFX_Demo_Translate>();
		gone.SetActive(true);
		off.SetActive(true);
		loop.SetActive(true);
		GameObject parent = new GameObject("Parent"), child = new GameObject("Child");
		child.transform.SetParent(parent.transform);
		parent.AddComponent<CFX_AutodestructWhenNoChildren>();
		// At 0.9 seconds none of the one-second or 1.2-second ends has come yet, so every object
		// must still be alive, active and playing.
		Run("wait 0.9");
		Assert.True(Exists(gone) && off.activeSelf && move.enabled && Exists(parent));
		Assert.True(loop.GetComponent<ParticleSystem>().isPlaying);
		// Destroying the only child should let the parent's script destroy the parent once it sees
		// no children.
		UnityEngine.Object.Destroy(child);
		// At 1.6 seconds in total, Gone is expected to be destroyed, Off only deactivated, Loop
		// stopped with its translate script disabled, and Parent destroyed.
		Run("wait 0.7");
		Assert.False(Exists(gone));
		Assert.True(Exists(off));
		Assert.False(off.activeSelf);
		Assert.False(loop.GetComponent<ParticleSystem>().isPlaying);
		Assert.False(move.enabled);
		Assert.False(Exists(parent));
	}

	[Fact]
	public void DemoScriptsRotateAndTranslate()
	{
		LaunchToMenu();
		GameObject center = new GameObject("Center");
		// The camera starts 10 units from the centre along negative z; after one second it is
		// expected at (-4, ?, -8.66), an offset of (-5, -8.66) from the centre, which is the same
		// 10-unit distance turned 30 degrees around y.
		center.transform.position = new Vector3(1f, 0f, 0f);
		CFX_Demo_RotateCamera rotate = new GameObject("Camera").AddComponent<CFX_Demo_RotateCamera>();
		rotate.rotationCenter = center.transform;
		rotate.transform.position = new Vector3(1f, 0f, -10f);
		CFX_Demo_Translate move = new GameObject("Move").AddComponent<CFX_Demo_Translate>();
		move.axis = Vector3.right;
		Run("wait 1");
		Vector3 p = rotate.transform.position;
		Assert.Equal(-4f, p.x, 2);
		Assert.Equal(-8.66f, p.z, 2);
		// The translate script is expected to have turned the object about z only, by some angle,
		// and moved it 30 units along its own x axis turned by that angle; for example, an angle
		// of 90 degrees would put it near (0, 30).
		Vector3 angles = move.transform.localEulerAngles;
		Assert.Equal(0f, angles.x + angles.y, 3);
		Assert.NotEqual(0f, angles.z);
		float rad = angles.z * (float)Math.PI / 180f;
		Assert.Equal(30f * (float)Math.Cos(rad), move.transform.position.x, 1);
		Assert.Equal(30f * (float)Math.Sin(rad), move.transform.position.y, 1);
		// With rotating switched off for half a second the camera must not move; the flag is set
		// back because it is static and shared with other tests.
		CFX_Demo_RotateCamera.rotating = false;
		Run("wait 0.5");
		CFX_Demo_RotateCamera.rotating = true;
		Assert.Equal(p, rotate.transform.position);
	}

	[Fact]
	public void ThreadFixRestartsChildSystemsAFrameLater()
	{
		LaunchToMenu();
		GameObject root = new GameObject("Root");
		ParticleSystem a = root.AddComponent<ParticleSystem>(), b = Effect("Child", 5f).GetComponent<ParticleSystem>();
		b.transform.SetParent(root.transform);
		b.gameObject.SetActive(true);
		Run("wait 0.5");
		// Adding the fix is expected to stop both the root's system and the child's system at
		// once.
		root.AddComponent<CFX_ShurikenThreadFix>();
		Assert.False(a.IsAlive() || b.IsAlive());
		// One engine frame later, both systems are expected to be playing again.
		UnityEngine.Engine.Frame();
		Assert.True(a.isPlaying && b.isPlaying);
	}

	[Fact]
	public void UnlockEditingClearsLocked()
	{
		CFX_InspectorHelp help = new GameObject("Help").AddComponent<CFX_InspectorHelp>();
		help.Locked = true;
		// Finds the non-public instance method that carries the "Unlock editing" context menu
		// entry and invokes it, as choosing that menu item would.
		foreach (MethodInfo method in typeof(CFX_InspectorHelp).GetMethods(BindingFlags.Instance | BindingFlags.NonPublic))
		{
			ContextMenu menu = method.GetCustomAttribute<ContextMenu>();
			if (menu != null && menu.menuItem == "Unlock editing")
				method.Invoke(help, null);
		}
		Assert.False(help.Locked);
	}
}
