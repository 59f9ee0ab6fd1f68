/*
 * Holds string keys as public static fields, readable without an instance. They are neither const
 * nor readonly, so any code may reassign them and every reader then sees the new value.
 */
using UnityEngine;

public class PP : MonoBehaviour 
{
	public static string SoundPrefs = "soprefs";
	public static string CashPrefs = "caprefs";
	public static string GoldPrefs = "Goprefs";
	public static string StarsPrefs = "Stprefs";
	public static string vehicleLockPrefs = "veloprefs";
	public static string levelLockPrefs = "levellockprefs";
	public static string levelLockPrefsMode2 = "levellockprefs2";
	public static string gunsUnlockPrefs = "guunprefs";
	public static string gunPropertiesPrefs = "guprprefs";
	public static string gun0 = "gun1prefs";
	public static string gun1 = "gun2prefs";
	public static string gun2 = "gun3prefs";
}
