/*
 * Each frame it sets its weapon target to the collider in weapon range that EvaluateTarget scores
 * highest, or to null if nothing scores above zero.
 */
using UnityEngine;

public class IonCannon : Structure {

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
			// The strict comparison keeps the first of tied candidates.
			if (score > bestScore) {
				best = t.gameObject;
				bestScore = score;
			}
		}

		return best;
	}
}
