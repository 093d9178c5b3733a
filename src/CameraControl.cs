/*
 * Drives the game camera's orthographic size, the grid position and the joystick box position, and
 * passes zoom requests to an Animator as triggers. FirstSet records the starting size and
 * positions. While cameraMove is true, Update rebuilds all three every frame from those baselines
 * plus the public offset fields, so FirstSet must run before cameraMove is turned on. Grid
 * collision switching is passed on to GridOnOff, and the joystick zoom methods move the joystick
 * base between the camera canvas and the world canvas.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CameraControl : MonoBehaviour {

	public Camera _camera;
	public Transform gridTransform;
	public RectTransform joystickBox;

	private float firstOrthographicSize;
	private Vector3 firstGridMoveValue;
	private Vector3 firstJoystickBoxMoveValue;

	public float orthographicSize;
	public float gridMoveValue;
	public float joystickBoxMoveValue;

	public Animator _cameraAnimator;

	public bool cameraMove;

	public GridOnOff _gridOnOff;

	public Transform cameraCanvas;
	public Transform worldCanvas;
	public Transform joystickBase;

	WaitForSeconds zoomDelay = new WaitForSeconds(0.01f);

	/// <summary>
	/// Call once before cameraMove is enabled; from then on Update overwrites the camera size, grid
	/// and box each frame relative to these values.
	/// </summary>
	public void FirstSet()
	{
		firstOrthographicSize = _camera.orthographicSize;
		firstGridMoveValue = gridTransform.position;
		firstJoystickBoxMoveValue = joystickBox.anchoredPosition;
	}


	void Update()
	{
		// camera orthographicSize
		// grid move down
		// joystick box move up

		if (cameraMove)
		{
			// Offsets are absolute, not cumulative: orthographicSize 2 on a base of 5 gives 7 on
			// every frame.
			_camera.orthographicSize = firstOrthographicSize + orthographicSize;

			// The grid moves down and the joystick box moves up by their values; the box's z is
			// dropped when the Vector3 is assigned to anchoredPosition.
			gridTransform.position = firstGridMoveValue - upVector * gridMoveValue;
			joystickBox.anchoredPosition = firstJoystickBoxMoveValue + upVector * joystickBoxMoveValue;
		}
	}


	public void GridCollOn(){
		_gridOnOff.GridCollOn();
	}

	public void GridCollOff(){
		_gridOnOff.GridCollOff();
	}

	public void ZoomIn(){
		_cameraAnimator.SetTrigger("ZoomIn");
	}

	IEnumerator ZoomInCoroutine()
	{
		// 40 steps of 0.1 change the size by 4 in total; each step waits at least 0.01 s and one
		// frame, so the total time depends on frame rate.
		for(int i =0 ; i< 40; i++)
		{
			_camera.orthographicSize -= 0.1f ;

			yield return zoomDelay;
		}

	}

	public void ZoomOut(){
		_cameraAnimator.SetTrigger("ZoomOut");
	}

	IEnumerator ZoomOutCoroutine()
	{
		for(int i =0 ; i< 40; i++)
		{
			_camera.orthographicSize += 0.1f;

			yield return zoomDelay;
		}
	}

	public void HalfZoomIn()
	{
		_cameraAnimator.SetTrigger("HalfZoomIn");
	}
	IEnumerator HalfZoomInCoroutine()
	{
		for(int i =0 ; i< 40; i++)
		{
			// 40 steps of 0.03 give a total change of 1.2.
			_camera.orthographicSize -= 0.03f;

			yield return zoomDelay;
		}
	}

	public void HalfZoomOut()
	{
		_cameraAnimator.SetTrigger("HalfZoomOut");
	}

	IEnumerator HalfZoomOutCoroutine()
	{
		for(int i =0 ; i< 40; i++)
		{
			_camera.orthographicSize += 0.03f;

			yield return zoomDelay;
		}
	}

	public void RevieZoomIn_0()
	{
		_cameraAnimator.SetTrigger("ReviveZoomIn_0");
	}

	public void RevieZoomIn_1()
	{
		_cameraAnimator.SetTrigger("ReviveZoomIn_1");
	}


	IEnumerator ReviveZoomInCoroutine()
	{
		for(int i =0 ; i< 40; i++)
		{
			// 40 steps of 0.05 give a total change of 2.0.
			_camera.orthographicSize -= 0.05f ;

			yield return zoomDelay;
		}
	}


	public void ClearZoomIn(){
		_cameraAnimator.SetTrigger("ClearZoomIn");
	}

	IEnumerator ClearZoomInCoroutine()
	{
		// Only 4 steps here, 4 × 0.1 = 0.4 in total.
		for(int i =0 ; i< 4; i++)
		{
			_camera.orthographicSize -= 0.1f ;

			yield return zoomDelay;
		}
	}

	public void ClearZoomOut(){
		_cameraAnimator.SetTrigger("ClearZoomOut");
	}
	IEnumerator ClearZoomOutCoroutine()
	{
		for(int i =0 ; i< 4; i++)
		{
			_camera.orthographicSize += 0.1f;

			yield return zoomDelay;
		}
	}

	public void JoystickZoomIn()
	{
		// Both joystick methods share count, and nothing here resets it. The first call of either
		// one only counts; from the second call on, every call reparents. For example, ZoomIn then
		// ZoomOut leaves the base under worldCanvas.
		count++;
		if(count > 1) joystickBase.parent = cameraCanvas;
	}
	public void JoystickZoomOut()
	{
		count++;
		if(count > 1) joystickBase.parent = worldCanvas;
	}

	int count;

	Vector3 upVector = Vector3.up;
}
