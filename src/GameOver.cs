using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The end-of-game dialog; GameManager writes the outcome into its title.
/// </summary>
public class GameOver : MonoBehaviour {

	public Text title;
}
