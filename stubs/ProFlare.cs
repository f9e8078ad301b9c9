// A plain stand-in for the ProFlare lens-flare asset, a renderer: it draws nothing and keeps only the
// tint that the game fades.
using UnityEngine;

public class ProFlare : MonoBehaviour {
	public Color GlobalTintColor = new Color(1.0f, 1.0f, 1.0f, 1.0f);
}
