// The start: does the engine's part for the game's scenes. It builds the main menu as its scripts expect
// it (blank objects, no scene files), runs the first frame, then reads one command a line and delivers
// it as the engine delivers a click or a contact, runs a frame and prints what the scene shows.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using SWS;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Scenes
{
	static GameObject Make(string name, bool active, GameObject parent)
	{
		GameObject G = new GameObject(name);
		G.SetActive(active);
		if (parent != null)
		{
			G.transform.SetParent(parent.transform);
		}
		return G;
	}

	static GameObject[] Make(string name, int count)
	{
		return Enumerable.Range(0, count).Select(i => new GameObject(name + i)).ToArray();
	}

	/// <summary>
	/// The main menu scene, and its first frame.
	/// </summary>
	public static MainMenuController Menu()
	{
		GameObject P1 = new GameObject("P1");
		P1.AddComponent<NativeAdTest>();
		GameObject ads = new GameObject("Ads");
		ads.AddComponent<AdsManager>().androidUnityId = "YOUR_ANDROID_GAME_ID";
		ads.AddComponent<InterstitialAdTest>();
		ads.AddComponent<RewardedVideoAdTest>();
		new GameObject("EssentialLinks").AddComponent<EssentialLinks>();
		MainMenuController M = new GameObject("MainMenu").AddComponent<MainMenuController>();
		// The panels start hidden, but the main menu itself.
		foreach (FieldInfo F in typeof(MainMenuController).GetFields().Where(F => F.FieldType == typeof(GameObject)))
		{
			F.SetValue(M, F.Name == "P1" ? P1 : Make(F.Name, !F.Name.EndsWith("Panel") && F.Name != "notEnoughCash" && F.Name != "guns_GameObject", null));
		}
		M.notEnoughCash.AddComponent<Text>();
		M.soundOn = Make("soundOn", 2);
		M.gunsSelectedImage = Make("gunsSelectedImage", 5);
		M.gunPropertiesImages = Make("gunPropertiesImages", 3);
		foreach (GameObject G in M.gunPropertiesImages)
		{
			G.AddComponent<Image>();
		}
		M.NVPs = new GameObject[] { Make("noVideoPanel", false, null) };
		M.hidePs = new GameObject[] { Make("freeCashPanel", false, null), M.NVPs[0] };
		M.priceText = new GameObject("priceText").AddComponent<Text>();
		M.cashText = new GameObject("cashText").AddComponent<Text>();
		M.goldText = new GameObject("goldText").AddComponent<Text>();
		M.starsText = new GameObject("starsText").AddComponent<Text>();
		// Level buttons: child 0 the label, child 1 the lock, child 2 the video icon.
		for (int i = 1; i <= 11; i++)
		{
			GameObject B = Make(i.ToString(), true, M.levelsButtonGo);
			B.AddComponent<Button>();
			Make("label", false, B).AddComponent<Text>();
			Make("lock", true, B);
			Make("video", false, B);
		}
		Engine.Frame(0f);
		return M;
	}

	/// <summary>
	/// The gameplay scene: the player on its path, the stop positions and the markers it can touch.
	/// </summary>
	public static void Gameplay()
	{
		GameObject player = new GameObject("Player");
		player.AddComponent<splineMove>();
		player.AddComponent<PlayerAutoMovement>();
		new GameObject("LevelController").AddComponent<LevelController>().positions = new GameObject[] { Make("stop1", false, null), Make("stop2", false, null) };
		foreach (string marker in new string[] { "SP1", "SP2", "Crate" })
		{
			GameObject G = new GameObject(marker);
			G.tag = marker == "Crate" ? "Crate" : "SP";
			G.AddComponent<Collider>();
		}
	}

	/// <summary>
	/// A frame, and the gameplay scene once the game has asked for it.
	/// </summary>
	public static void Frame(float seconds)
	{
		Engine.Frame(seconds);
		if (SceneManager.loadedScene == "gameplay" && Object.FindObjectOfType<LevelController>() == null)
		{
			Gameplay();
			Engine.Frame(0f);
		}
	}

	/// <summary>
	/// "Type.method [argument]" or "wait N", then a frame.
	/// </summary>
	public static void Command(string line)
	{
		string[] words = line.Trim().Split(' ');
		if (words[0] == "wait")
		{
			Frame(float.Parse(words[1], CultureInfo.InvariantCulture));
		}
		else
		{
			string[] call = words[0].Split('.');
			Type type = typeof(MainMenuController).Assembly.GetType(call[0]);
			Object target = type == null ? null : Object.FindObjectOfType(type);
			MethodInfo M = target == null || call.Length != 2 ? null : type.GetMethod(call[1], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (M == null)
			{
				throw new ArgumentException("no " + words[0] + " in the scene");
			}
			ParameterInfo[] P = M.GetParameters();
			M.Invoke(target, P.Length == 0 ? null : new object[] { Argument(P[0].ParameterType, words.Length > 1 ? words[1] : "") });
		}
		Frame(0f);
	}

	// A bool, the touched marker for a Collider, else the clicked button of that name.
	static object Argument(Type type, string value)
	{
		if (type == typeof(bool))
		{
			return bool.Parse(value);
		}
		if (type == typeof(Collider))
		{
			GameObject G = Engine.objects.FirstOrDefault(O => O.name == value);
			if (G == null)
			{
				throw new ArgumentException("no " + value + " in the scene");
			}
			return G.GetComponent<Collider>();
		}
		Button B = new GameObject(value).AddComponent<Button>();
		Object.Destroy(B.gameObject);
		return B;
	}

	/// <summary>
	/// What the scene shows.
	/// </summary>
	public static string State()
	{
		MainMenuController M = Object.FindObjectOfType<MainMenuController>();
		string active = string.Join(" ", typeof(MainMenuController).GetFields()
			.SelectMany(F => F.GetValue(M) as GameObject[] ?? new GameObject[] { F.GetValue(M) as GameObject })
			.Where(G => G != null && G.activeSelf).Select(G => G.name).Distinct());
		Button[] unlocked = M.buttonsList.Where(B => !B.transform.GetChild(1).gameObject.activeSelf).ToArray();
		Button video = M.buttonsList.FirstOrDefault(B => B.transform.GetChild(2).gameObject.activeSelf);
		string state = "  active: " + active
			+ "\n  cash " + M.cashText.text + ", gold " + M.goldText.text + ", stars " + M.starsText.text + ", price " + M.priceText.text
			+ (M.notEnoughCash.activeSelf ? ", message \"" + M.notEnoughCash.GetComponent<Text>().text + "\"" : "")
			+ ", bars " + string.Join("/", M.gunPropertiesImages.Select(G => G.GetComponent<Image>().fillAmount.ToString("0.##", CultureInfo.InvariantCulture)))
			+ "\n  levels unlocked " + unlocked.Length + " (labels " + string.Join(",", unlocked.Select(B => B.transform.GetChild(0).GetComponent<Text>().text)) + ")"
			+ ", video icon on " + (video == null ? "none" : video.name) + ", volume " + AudioListener.volume + ", scene " + (SceneManager.loadedScene ?? "menu");
		splineMove S = Object.FindObjectOfType<splineMove>();
		if (S != null)
		{
			state += "\n  player moving " + S.moving + ", stops up: " + string.Join(" ", Object.FindObjectOfType<LevelController>().positions.Where(G => G.activeSelf).Select(G => G.name));
		}
		return state;
	}

	static void Main()
	{
		Menu();
		Console.WriteLine(State());
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			if (line.Trim() == "")
			{
				continue;
			}
			Console.WriteLine("> " + line);
			try
			{
				Command(line);
				Console.WriteLine(State());
			}
			catch (Exception e)
			{
				Console.WriteLine("error: " + (e.InnerException ?? e).Message);
			}
		}
	}
}
