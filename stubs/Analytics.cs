// Stand-in for the AppsFlyer and Flurry analytics SDKs: they keep their key or session and print each event.
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;

public static class AppsFlyer
{
	static bool _isDebug;
	static string _devKey;
	static string _appId;
	static string _callbackObject;

	public static void setIsDebug(bool shouldEnable)
	{
		_isDebug = shouldEnable;
	}

	public static void setAppsFlyerKey(string key)
	{
		_devKey = key;
	}

	public static void setAppID(string appId)
	{
		_appId = appId;
	}

	public static void init(string key, string callbackObjectName)
	{
		_devKey = key;
		_callbackObject = callbackObjectName;
		if (_isDebug)
			Debug.Log("AppsFlyer: started, key " + _devKey + ", app " + _appId + ", callbacks to " + _callbackObject);
	}

	public static void trackRichEvent(string eventName, Dictionary<string, string> eventValues)
	{
		StringBuilder line = new StringBuilder("AppsFlyer: " + eventName + " {");
		bool first = true;
		foreach (KeyValuePair<string, string> pair in eventValues)
		{
			if (!first)
				line.Append(", ");
			line.Append(pair.Key).Append('=').Append(pair.Value);
			first = false;
		}
		Debug.Log(line.Append('}').ToString());
	}
}

public class FlurryAnalytics
{
	static FlurryAnalytics _instance;

	bool _debugLog;
	string _sessionKey;

	public static FlurryAnalytics Instance
	{
		get
		{
			if (_instance == null)
				_instance = new FlurryAnalytics();
			return _instance;
		}
	}

	public void SetDebugLogEnabled(bool enabled)
	{
		_debugLog = enabled;
	}

	// The session runs under the key of this platform.
	public void StartSession(string iOSApiKey, string androidApiKey, bool sendErrorsToFlurry)
	{
		_sessionKey = Application.platform == RuntimePlatform.IPhonePlayer ? iOSApiKey : androidApiKey;
		if (_debugLog)
			Debug.Log("Flurry: session started, key " + _sessionKey);
	}

	public void LogEvent(string eventName)
	{
		Debug.Log("Flurry: " + eventName);
	}
}

public static class FlurryAnalyticsAndroid
{
	public static void LogPayment(string productName, string productId, int quantity, double price, string currency, string transactionId, Dictionary<string, string> parameters)
	{
		StringBuilder line = new StringBuilder("Flurry: payment {");
		line.Append("productName=").Append(productName);
		line.Append(", productId=").Append(productId);
		line.Append(", quantity=").Append(quantity);
		line.Append(", price=").Append(price.ToString(CultureInfo.InvariantCulture));
		line.Append(", currency=").Append(currency);
		line.Append(", transactionId=").Append(transactionId);
		if (parameters != null)
		{
			foreach (KeyValuePair<string, string> pair in parameters)
				line.Append(", ").Append(pair.Key).Append('=').Append(pair.Value);
		}
		Debug.Log(line.Append('}').ToString());
	}
}
