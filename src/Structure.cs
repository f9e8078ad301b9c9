using UnityEngine;

/// <summary>
/// Base of every building on the planet's grid. It joins the planet when it starts, and is repaired
/// on each planet tick by its cell's REPAIR_RATE.
/// </summary>
public class Structure : MonoBehaviour {

	public int level = 1;
	public Weapon weapon;
	public HexTileCell cell;

	// Use this for initialization
	public virtual void Start () {
		weapon = GetComponent<Weapon>();
		Planet.Instance.AddStructure(this);
	}

	public virtual int GetLocalStatModifier(Stat stat) {
		return 0;
	}

	public virtual int GetNeighborStatModifier(Stat stat) {
		return 0;
	}

	/// <summary>
	/// Enemy.EvaluateTarget from the other side: an enemy scores its tacticalValue, scaled from 1 at
	/// zero distance to 0.5 at full weapon range; anything else, or anything out of range, scores 0.
	/// </summary>
	protected virtual float EvaluateTarget(GameObject target) {
		Health targetHealth = target.GetComponent<Health>();
		if (targetHealth == null || target.GetComponent<Enemy>() == null) {
			return 0;
		}
		if (targetHealth.owner != Health.Owner.Enemy) {
			return 0;
		}

		float distance = Vector3.Distance(transform.position, target.transform.position);
		if (distance > weapon.range) {
			return 0;
		}

		return targetHealth.tacticalValue * Mathf.Lerp(1.0f, 0.5f, distance / weapon.range);
	}

	void Tick () {
		Health health = GetComponent<Health>();
		if (health != null) {
			health.Repair(Planet.Instance.GetStatValue(Stat.REPAIR_RATE, cell));
		}
	}
}
