using UnityEngine;
using System.Collections.Generic;

public class GameManager : MonoBehaviour {

	public GameObject gameOverDialog;

	public List<float> gameSpeeds;

	private bool gameOver = false;

	private int speedIndex;

	protected GameManager() { }
	
	/// <summary>
	/// Get the singleton instance of the GameManager in the scene. Allows easy access
	/// to GameManager fields while keeping only 1 object active at a time.
	/// </summary>
	private static GameManager _instance;
	/// <summary>
	/// Scans the scene on every access and warns unless exactly one GameManager exists.
	/// </summary>
	public static GameManager Instance {
		get {
			if (FindObjectsOfType(typeof(GameManager)).Length != 1) {
				Debug.LogWarning("There should be exactly one object with a GameManager component in the scene.");
			}
			
			_instance = (GameManager) FindObjectOfType(typeof(GameManager));
			return _instance;
		}
	}

	// Use this for initialization
	void Start () {
		// Starts at the index of normal speed if 1.0 is listed, else at the first entry.
		// Time.timeScale is not changed here.
		speedIndex = gameSpeeds.IndexOf(1.0f);
		if (speedIndex < 0) {
			speedIndex = 0;
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Holding Escape ends the game as a defeat.
		if (Input.GetKey(KeyCode.Escape)) {
			GameOver(false);
		}
		if (Input.GetKeyDown(KeyCode.KeypadPlus)) {
			speedIndex++;
			// The index is clamped at both ends of gameSpeeds.
			if (speedIndex > gameSpeeds.Count-1) {
				speedIndex = gameSpeeds.Count-1;
			}
			Time.timeScale = gameSpeeds[speedIndex];
		}
		if (Input.GetKeyDown(KeyCode.KeypadMinus)) {
			speedIndex--;
			if (speedIndex < 0) {
				speedIndex = 0;
			}
			Time.timeScale = gameSpeeds[speedIndex];
		}

		// Debug builds only: key 4 adds money, key 3 adds population.
		if (Debug.isDebugBuild) {
			if (Input.GetKeyDown(KeyCode.Alpha4)) {
				Planet.Instance.money += 100;
			}
			if (Input.GetKeyDown(KeyCode.Alpha3)) {
				Planet.Instance.Population += 100;
			}
		}
	}

	public void GameOver(bool win = false) {
		// Only the first call shows the dialog; later calls, win or lose, are ignored. Hiding the
		// grid stops further building.
		if (!gameOver) {
			GameObject dlg = Instantiate(gameOverDialog) as GameObject;
			GameOver go = dlg.GetComponent<GameOver>();
			if (win) {
				go.title.text = "Victory!";
			}
			else {
				go.title.text = "Game Over";
			}
			Planet.Instance.planetGrid.gameObject.SetActive(false);

			gameOver = true;
		}
	}
}
