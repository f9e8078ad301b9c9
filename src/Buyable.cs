using UnityEngine;

public class Buyable : MonoBehaviour {

	/// <summary>
	/// 'new' hides Object.name; this is a separate display name.
	/// </summary>
	public new string name;
	public Sprite icon;
	public string description;
	public int cost;

	public GameObject prefab;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

	}
}
