/*
 * Holds three integer properties, each zero until set, with no range checks.
 */
using UnityEngine;
using UnityEngine.UI;

public class gunproperties{
	public gunproperties(){}
	public int stability{
		get;
		set;
	}
	public int MagSize{
		get;
		set;
	}
	public int Damage{
		get;
		set;
	}
}
