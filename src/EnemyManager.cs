/*
 * Spawns waves in list order, each as a batch of child enemies scattered around the manager. When
 * the last wave is out and no children remain, it calls a win.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnemyManager : MonoBehaviour {

	public Vector2 spread;

	private int currentWave = 0;
	private float waveTimer = 0.0f;

	public List<EnemyWave> waves = new List<EnemyWave>();

	protected EnemyManager() { }

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

		if (currentWave < waves.Count) {
			EnemyWave wave = waves[currentWave];
			// waveTimer is reset on each spawn, so every delay counts from the previous wave, and
			// the first from scene start.
			if (waveTimer >= wave.delay) {
				for (int i = 0; i < wave.count; i++) {
					GameObject enemy = Instantiate(wave.enemy) as GameObject;
					enemy.transform.parent = transform;
					// Each enemy starts at the manager's own position and is then shifted by up to
					// plus or minus spread in world x and y.
					enemy.transform.localPosition = new Vector3();
					Vector3 pos = enemy.transform.position;
					pos.x += Random.Range(-spread.x, spread.x);
					pos.y += Random.Range(-spread.y, spread.y);
					enemy.transform.position = pos;
				}
				currentWave++;
				waveTimer = 0.0f;
			}
		}
		else {
			// Enemies are parented here, so zero children means every spawned enemy is gone.
			if (transform.GetChildCount() == 0) {
				GameManager.Instance.GameOver(true);
			}
		}

		waveTimer += Time.deltaTime;
	}
}
