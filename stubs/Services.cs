// Stand-ins for the UI animator (GAui), the screenshot and share plugins (UniShare, NativeShareManager) and AndroidRuntimePermissions.
using System;
using System.IO;
using UnityEngine;

// UI animator: moving in shows the object, moving out hides it, at once.
public class GAui : MonoBehaviour
{
	bool _startActive;
	Vector3 _startLocalPosition;

	void Awake()
	{
		_startActive = gameObject.activeSelf;
		_startLocalPosition = transform.localPosition;
	}

	public void MoveIn()
	{
		gameObject.SetActive(true);
	}

	public void MoveOut()
	{
		gameObject.SetActive(false);
	}

	// Back to how it was when it awoke.
	public void Reset()
	{
		transform.localPosition = _startLocalPosition;
		gameObject.SetActive(_startActive);
	}
}

// Screenshot plugin: with no renderer, the screenshot is a blank 1x1 PNG.
public class UniShare : MonoBehaviour
{
	public string screenshotFile { get; private set; }

	public void TakeScreenshot()
	{
		byte[] blankPng = {
			0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A, 0x00, 0x00, 0x00, 0x0D, 0x49, 0x48, 0x44, 0x52,
			0x00, 0x00, 0x00, 0x01, 0x00, 0x00, 0x00, 0x01, 0x08, 0x06, 0x00, 0x00, 0x00, 0x1F, 0x15, 0xC4,
			0x89, 0x00, 0x00, 0x00, 0x0B, 0x49, 0x44, 0x41, 0x54, 0x78, 0x9C, 0x63, 0x60, 0x00, 0x02, 0x00,
			0x00, 0x05, 0x00, 0x01, 0x7A, 0x5E, 0xAB, 0x3F, 0x00, 0x00, 0x00, 0x00, 0x49, 0x45, 0x4E, 0x44,
			0xAE, 0x42, 0x60, 0x82 };
		if (screenshotFile == null)
			screenshotFile = Path.Combine(Path.GetTempPath(), "screenshot_" + Guid.NewGuid().ToString("N") + ".png");
		File.WriteAllBytes(screenshotFile, blankPng);
	}
}

// Share plugin: shares the last screenshot through the share sheet.
public class NativeShareManager : MonoBehaviour
{
	public UniShare _uniShare;

	public void SSShare()
	{
		if (_uniShare == null)
			_uniShare = FindObjectOfType<UniShare>();
		ShareSheet(_uniShare != null ? _uniShare.screenshotFile : null);
	}

	// The device's share sheet.
	static void ShareSheet(string file)
	{
		if (file == null)
			Debug.Log("Share sheet: nothing to share");
		else
			Debug.Log("Share sheet: " + file);
	}
}

public static class AndroidRuntimePermissions
{
	public enum Permission { Denied = 0, Granted = 1, ShouldAsk = 2 }

	// Stand-in only: a test sets it false to have every permission denied.
	public static bool granted = true;

	public static Permission CheckPermission(string permission)
	{
		return granted ? Permission.Granted : Permission.Denied;
	}
}
