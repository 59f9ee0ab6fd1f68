using UnityEngine;

public class GameController : MonoBehaviour {

	// The level that the main menu sends gameplay to.
	public static int levelToLoad;
	// Set by gameplay on its way back, so the menu opens on level selection.
	public static bool isReturnedFromGamePlay;
}
