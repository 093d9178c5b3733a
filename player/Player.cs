// Stands in for the Unity player: starts the game from its Start scene, runs the frames on simulated time and
// turns typed commands (one a line) into touches, key presses and app pauses.
using System;
using System.IO;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Player
{
	public Player(string prefsFile)
	{
		// A new launch starts from fresh static state, as a new app process would.
		FreshStatics(typeof(Engine).Assembly);
		FreshStatics(typeof(GameManager).Assembly);
		PlayerPrefs.UseFile(prefsFile);
		for (int i = 0; i < 8; i++)
		{
			StandardPurchasingModule.SetPrice("tencube_iap_0" + (i + 1), i % 2 == 0 ? "$0.99" : "$4.99");
		}
		SceneManager.RegisterScene("Start", Scenes.BuildStart);
		SceneManager.RegisterScene("Game", Scenes.BuildGame);
		SceneManager.LoadScene("Start");
	}

	public bool quit { get { return Engine.quitRequested; } }

	// Zeroes the static fields, then runs each static initialiser again (through its code: Invoke would not rerun it).
	static unsafe void FreshStatics(Assembly assembly)
	{
		foreach (Type type in assembly.GetTypes())
		{
			if (type.IsGenericTypeDefinition || type.Name.Contains('<'))
				continue;
			foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				if (!field.IsLiteral && !field.IsInitOnly)
					field.SetValue(null, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
			}
			if (type.TypeInitializer != null)
				((delegate*<void>)type.TypeInitializer.MethodHandle.GetFunctionPointer())();
		}
	}

	public static T Find<T>() where T : Component
	{
		return (T)Find(typeof(T));
	}

	static Component Find(Type type)
	{
		UnityEngine.Object[] found = UnityEngine.Object.FindObjectsOfType(type, true);
		return found.Length > 0 ? (Component)found[0] : null;
	}

	public void Wait(float seconds)
	{
		int frames = (int)Math.Round(seconds * 60);
		for (int i = 0; i < frames && !quit; i++)
			Engine.Frame();
	}

	// Runs one command line; false once the app has ended.
	public bool Run(string line)
	{
		string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0 || words[0].StartsWith("#"))
			return !quit;
		switch (words[0])
		{
			case "wait":
				Wait(float.Parse(words[1], System.Globalization.CultureInfo.InvariantCulture));
				break;
			case "drag":
				Drag(int.Parse(words[1]), words[2]);
				break;
			case "tap":
				Tap(words[1], words.Length > 2 ? string.Join(" ", words, 2, words.Length - 2) : null);
				break;
			case "back":
				Input.PressKey(KeyCode.Escape);
				Engine.Frame();
				break;
			case "pause":
				Engine.ApplicationPause(true);
				break;
			case "resume":
				Engine.ApplicationPause(false);
				break;
			case "show":
				Console.Write(Show());
				break;
			case "quit":
				Engine.quitRequested = true;
				break;
			default:
				Console.WriteLine("unknown command: " + words[0]);
				break;
		}
		return !quit;
	}

	// Finger down on slot k, the piece box over the outline, then over cell C (or dropped outside), finger up.
	void Drag(int k, string target)
	{
		GameManager gameManager = Find<GameManager>();
		if (gameManager == null || !gameManager.joystickBase[k].activeInHierarchy)
		{
			Console.WriteLine("no piece in slot " + k);
			return;
		}
		gameManager.JoystickNumSet(k);
		gameManager.joystickMask.SetActive(true);
		Input.SetTouchCount(1);
		Transform box = gameManager.joystickMoveBox[k].transform;
		box.position = gameManager.outLineGrid.transform.position;
		Engine.Frame();
		if (target != "out")
		{
			box.position = gameManager.gridTransform[int.Parse(target)].position;
			Engine.Frame();
		}
		gameManager.BlockDown();
		gameManager.joystickMask.SetActive(false);
		Input.SetTouchCount(0);
	}

	// What a button wired to that public method does, or a press of the Button held in that field.
	void Tap(string target, string argument)
	{
		int dot = target.LastIndexOf('.');
		Type type = typeof(GameManager).Assembly.GetType(target.Substring(0, dot)) ?? typeof(Engine).Assembly.GetType(target.Substring(0, dot));
		Component component = type == null ? null : Find(type);
		if (component == null)
		{
			Console.WriteLine("nothing to tap: " + target);
			return;
		}
		foreach (MethodInfo method in type.GetMethods())
		{
			ParameterInfo[] parameters = method.GetParameters();
			if (method.Name != target.Substring(dot + 1) || parameters.Length != (argument == null ? 0 : 1))
				continue;
			object[] args = argument == null ? null : new object[] { Convert.ChangeType(argument, parameters[0].ParameterType) };
			try
			{
				method.Invoke(component, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.Log(e.InnerException.ToString());
			}
			return;
		}
		FieldInfo field = type.GetField(target.Substring(dot + 1));
		if (argument == null && field != null && field.GetValue(component) is Button button)
		{
			button.onClick.Invoke();
			return;
		}
		Console.WriteLine("nothing to tap: " + target);
	}

	// The screen as text.
	public static string Show()
	{
		GameManager gameManager = Find<GameManager>();
		if (gameManager == null)
		{
			StartSceneObject start = Find<StartSceneObject>();
			return "start screen, logo " + (start.logo[0].activeSelf ? 0 : start.logo[1].activeSelf ? 1 : -1) + "\n";
		}
		UIManager uiManager = Find<UIManager>();
		StringBuilder screen = new StringBuilder();
		screen.Append("window " + uiManager.openWindow + "  score " + gameManager.scoreLabel[0].text + "  best " + gameManager.bestScoreLabel.text + "  stage " + gameManager.stageNum + "\n");
		screen.Append("items");
		for (int i = 0; i < 4; i++)
			screen.Append(" " + gameManager.itemCountLabel[i].text);
		screen.Append("\nslots");
		for (int k = 0; k < gameManager.joystickBase.Length; k++)
			screen.Append(" " + (gameManager.joystickBase[k].activeSelf ? gameManager.moveBlockNum[k].ToString() : "-"));
		screen.Append("\n");
		for (int row = 0; row < 10; row++)
		{
			for (int column = 0; column < 10; column++)
			{
				GridControl cell = gameManager._gridControl[row * 10 + column];
				if (cell.cube.activeSelf)
					screen.Append('#');
				else if (cell.stageCube.activeSelf)
					screen.Append('S');
				else if (cell.cubeReview.activeSelf)
					screen.Append('+');
				else if (cell.guideReview.activeSelf)
					screen.Append('*');
				else
					screen.Append('.');
			}
			screen.Append("\n");
		}
		screen.Append("theme " + gameManager.backSpriteRenderer[0].sprite.name + "  sound " + (uiManager.soundSource[0].mute ? "off" : "on") + "  texts");
		foreach (Text text in Find<LanguageManager>().gameText)
			screen.Append(" " + text.text);
		screen.Append("\n");
		return screen.ToString();
	}

	// dotnet run --project player [--prefs FILE] [--screen WxH] [COMMAND_FILE]
	public static void Main(string[] args)
	{
		Console.OutputEncoding = Encoding.UTF8;
		string prefs = "player.prefs";
		string[] size = null;
		TextReader input = Console.In;
		for (int i = 0; i < args.Length; i++)
		{
			if (args[i] == "--prefs")
				prefs = args[++i];
			else if (args[i] == "--screen")
				size = args[++i].Split('x');
			else
				input = new StreamReader(args[i]);
		}
		Player player = new Player(prefs);
		if (size != null)
			Screen.SetResolution(int.Parse(size[0]), int.Parse(size[1]), true);
		string line;
		while ((line = input.ReadLine()) != null && player.Run(line))
		{
		}
		// However the app ends, it goes to the background first, as on a phone.
		Engine.ApplicationPause(true);
	}
}
