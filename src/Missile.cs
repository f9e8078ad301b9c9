using UnityEngine;

public class Missile : Projectile {

	public float turnRate;
	public float maxRange;

	private float distanceTraveled = 0.0f;

	// Use this for initialization
	void Start () {
		// A random whole-degree yaw from -30 to 29 spreads missiles at launch.
		transform.Rotate(Vector3.up, Random.Range(-30, 30));
	}

	public override void Update () {
		base.Update();

		if (target != null) {
			TrackTarget();
			// Velocity is re-aimed after each turn. Without a target it keeps its last velocity.
			rigidbody.velocity = transform.forward * speed;
		}

		// Range is measured from speed and time, not from actual movement.
		distanceTraveled += speed * Time.deltaTime;
		if (distanceTraveled > maxRange) {
			Destroy(gameObject);
		}
	}

	/**
	 * Turn towards the target object if it's not too close.
	 */
	private void TrackTarget() {
		Collider c = target.collider;
		if (c == null) {
			return;
		}

		// If the target lies inside either turning circle (with a 10% margin), the missile flies
		// straight rather than circling it.
		float turnRadius = GetTurningRadius() * 1.1f;
		bool bTargetClose = false;
		
		Vector3 turnLeftCenter = transform.position + (-transform.right) * turnRadius;
		if (Vector3.Distance(target.collider.transform.position, turnLeftCenter) < turnRadius) {
			bTargetClose = true;
		}
		Vector3 turnRightCenter = transform.position + (transform.right) * turnRadius;
		if (Vector3.Distance(target.collider.transform.position, turnRightCenter) < turnRadius) {
			bTargetClose = true;
		}

		if (!bTargetClose) {
			Transform targetTransform = c.transform;

			Vector3 targetDir = targetTransform.position - transform.position;
			// Converts degrees per second to radians for this frame.
			float step = turnRate / Mathf.Rad2Deg * Time.deltaTime;
			Vector3 newDir = Vector3.RotateTowards(transform.forward, targetDir, step, 0);

			transform.rotation = Quaternion.LookRotation(newDir);
		}
	}

	/**
	 * Calculate the radius needed to turn a full circle at the current speed and turn rate.
	 */
	private float GetTurningRadius() {
		// At turnRate 90°/s and speed 10, a full circle takes 4 s. The circumference is 40 and the
		// radius about 6.37.
		float circumference = ((360.0f / turnRate) * speed);
		return circumference / (2 * Mathf.PI);
	}
}
