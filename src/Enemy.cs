/*
 * Moves an enemy straight down the y axis each frame and slows it to a halt once it passes below
 * slowRange. While it has a Weapon, about once per second it scores every live structure in
 * Planet's list and sets the best one as the weapon's target. The score is the target's tactical
 * value, cut by the population defense on its cell and by distance, and is zero outside weapon
 * range.
 */
using UnityEngine;

public class Enemy : MonoBehaviour {

	public float startSpeed;
	public float currentSpeed;
	public float slowRange;
	public Weapon weapon;

	protected float lastTargetSelection = 0.0f;

	// Use this for initialization
	void Start () {
		currentSpeed = startSpeed;
		weapon = GetComponent<Weapon>();
	}
	
	// Update is called once per frame
	void Update () {
		Vector3 pos = transform.position;
		pos.y -= currentSpeed * Time.deltaTime;
		transform.position = pos;

		// The 0.99 factor applies once per frame, so the slowdown depends on frame rate; below
		// 0.01 the speed snaps to zero and the enemy stops for good.
		if (pos.y < slowRange) {
			currentSpeed *= 0.99f;
			if (currentSpeed < 0.01f) {
				currentSpeed = 0;
			}
		}

		if (weapon != null) {
			// The counter starts at zero, so the first target is picked only after a full second;
			// until then the weapon keeps whatever target it already had.
			if (lastTargetSelection > 1.0f) {
				weapon.currentTarget = ChooseTarget();
				lastTargetSelection = 0.0f;
			} 
			lastTargetSelection += Time.deltaTime;
		}
	}

	protected GameObject ChooseTarget() {
		GameObject best = null;
		float bestScore = 0.0f;

		if (weapon != null) {
			Collider[] targets = Physics.OverlapSphere(transform.position, weapon.range);
			foreach (Structure structure in Planet.Instance.structures) {
				if (structure != null) {
					float score = EvaluateTarget(structure.gameObject);
					// Only a score strictly above zero can win, so null comes back when every
					// structure is out of range, not player-owned, or lacks Health.
					if (score > bestScore) {
						best = structure.gameObject;
						bestScore = score;
					}
				}
			}
		}

		return best;
	}

	protected virtual float EvaluateTarget(GameObject target) {
		float score = 0.0f;

		Health targetHealth = target.GetComponent<Health>();
		Structure targetStructure = target.GetComponent<Structure>();
		if (targetHealth == null) {
			return 0;
		}
		if (targetStructure == null) {
			return 0;
		}
		if (targetHealth.owner != Health.Owner.Player) {
			return 0;
		}

		score = targetHealth.tacticalValue;

		float defense = Planet.Instance.GetStatValue(Stat.POPULATION_DEFENSE, targetStructure.cell);
		// Adding 1 keeps the divisor nonzero when defense is 0; for example, tactical value 10
		// with defense 4 gives 10 / 5 = 2.
		score = score / (defense+1);

		float distance = Vector3.Distance(transform.position, target.transform.position);
		if (distance > weapon.range) {
			return 0;
		}

		// The factor falls linearly from 1 at zero distance to 0.5 at full range; with range 10
		// and distance 5 it is 0.75.
		float distFactor = Mathf.Lerp(1.0f, 0.5f, distance / weapon.range);
		score *= distFactor;

		return score;
	}
}
