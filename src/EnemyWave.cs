/*
 * Holds one wave's enemy prefab, spawn count, and delay in seconds.
 */
using UnityEngine;

[System.Serializable]
public class EnemyWave {

	public GameObject enemy;
	public int count;
	public int delay;

	void Start() {

	}
	void Update() {

	}
}
