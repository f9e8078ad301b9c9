using UnityEngine;

public class Health : MonoBehaviour {

	public enum Owner {
		Player,
		Enemy,
		Neutral
	};

	public Owner owner;

	public int maxHealth;
	public float tacticalValue;
	public GameObject deathPrefab;

	public float _currentHealth;
	public bool destructible = true;

	// Destroy is deferred, so a second hit in the same frame must not kill again.
	private bool killed;
	
	/// <summary>
	/// Returns 0 when maxHealth is not positive, avoiding a division by zero.
	/// </summary>
	public float HealthPercent {
		get {
			if (maxHealth > 0) {
				return _currentHealth / maxHealth;
			}
			return 0.0f;
		}
	}

	public int CurrentHealth {
		get {
			// Rounded up, so 0.2 remaining health reads as 1.
			return (int) Mathf.Ceil(_currentHealth);
		}
		set {
			// The setter clamps the value to [0, maxHealth].
			if (value < 0) {
				value = 0;
			}
			if (value > maxHealth) {
				value = maxHealth;
			}
			_currentHealth = value;
		}
	}

	// Use this for initialization
	void Start () {
		// Start resets to full health, replacing any value set on _currentHealth beforehand.
		_currentHealth = maxHealth;
	}
	
	// Update is called once per frame
	void Update () {

	}

	/// <summary>
	/// Apply damage to this Object. If health reaches 0 or less,
	/// this object will be destroyed.
	/// </summary>
	/// <returns>The amount of damage actually applied. This is different
	/// from the <code>amount</code> parameter if there is not enough
	/// health to fully absorb the hit.</returns>
	/// <param name="amount">Amount.</param>
	public float Damage(float amount) {
		if (amount < 0.0f) {
			amount = 0.0f;
		}
		// OnDamage receives the requested amount, before it is clamped to the remaining health.
		gameObject.SendMessage("OnDamage", amount, SendMessageOptions.DontRequireReceiver);
		
		// The clamp makes the return value the damage actually absorbed: 30 against 20 health
		// returns 20.
		if (amount > _currentHealth) {
			amount = _currentHealth;
		}
		_currentHealth -= amount;

		// Objects that are not destructible stay alive at 0 health.
		if (_currentHealth <= 0.0f && destructible && !killed) {
			killed = true;
			gameObject.SendMessage("OnKilled", SendMessageOptions.DontRequireReceiver);
			if (deathPrefab != null) {
				GameObject death = Instantiate(deathPrefab) as GameObject;
				death.transform.position = this.transform.position;
			}
			Destroy(gameObject);
		}

		return amount;
	}

	/// <summary>
	/// Repair the object.
	/// </summary>
	/// <param name="amount">Amount.</param>
	public void Repair(float amount) {
		// There is no lower bound here, and this path never triggers death.
		_currentHealth += amount;
		if (_currentHealth > maxHealth) {
			_currentHealth = maxHealth;
		}
	}
}
