/*
 * Finds its Weapon at start-up and then, each frame, aims it at the collider in range that
 * EvaluateTarget scores highest. If nothing scores above zero, the target becomes null.
 */
using UnityEngine;

public class MissileComplex : Structure {

	// Use this for initialization
	public override void Start () {
		base.Start();
		// Update uses weapon from the first frame, so it has to be fetched here, after base.Start
		// has run.
		weapon = GetComponent<Weapon>();
	}
	
	// Update is called once per frame
	void Update () {
		weapon.currentTarget = ChooseTarget();
	}

	protected GameObject ChooseTarget() {
		Collider[] targets = Physics.OverlapSphere(transform.position, weapon.range);
		
		GameObject best = null;
		float bestScore = 0.0f;
		foreach (Collider t in targets) {
			float score = EvaluateTarget(t.gameObject);
			if (score > bestScore) {
				best = t.gameObject;
				bestScore = score;
			}
		}
		
		return best;
	}
}
