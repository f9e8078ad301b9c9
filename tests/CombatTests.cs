/*
 * Exercises the combat components in frames of a built scene: weapons charging and firing salvos,
 * projectiles and missiles flying and hitting, health taking damage and dying, and explosions,
 * particle clean-up, hull fire and rotation playing out over time. Each test builds objects with
 * the SceneTest helpers, advances time with Run, and then checks counts, positions and health.
 * Objects made under the inactive prefabs object serve as templates, and the tests expect the code
 * under test to copy them into the scene.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class CombatTests : SceneTest {

	[Fact]
	public void WeaponChargesThenFiresItsSalvoShotDelayApart () {
		// The gun sits at the origin, and its template projectile has speed 0, so shots stay where
		// they are spawned and can be counted.
		Weapon weapon = Arm(Make("Gun"), 10, Shot<Projectile>(0).gameObject);
		weapon.salvoRate = 2;
		weapon.salvoSize = 3;
		weapon.shotDelay = 0.1f;
		weapon.damage = 7;
		GameObject target = Make("Target", null, 0, 50);
		weapon.currentTarget = target;

		// Loading takes one charge of 1 / salvoRate, and the salvo another.
		Run(1.0f);
		// Run(1.0f) is 50 frames, and no shot exists yet.
		Assert.Equal(0, Count<Projectile>());
		Run(0.22f);
		// After 11 more frames, the first shot of the salvo is out.
		Assert.Equal(1, Count<Projectile>());
		// Another 14 frames, or 0.28 s, cover the two further shots, which are set 0.1 s apart.
		Run(0.28f);
		Projectile[] shots = GameObject.FindObjectsOfType(typeof(Projectile)).Cast<Projectile>().ToArray();
		Assert.Equal(3, shots.Length);
		// Every shot of the salvo carries the weapon's target and its damage of 7.
		Assert.All(shots, s => Assert.Equal((target, 7.0f), (s.target, s.damage)));

		// With no projectile template set, Fire is expected to return null.
		weapon.projectilePrefab = null;
		Assert.Null(weapon.Fire(target));
	}

	[Fact]
	public void ProjectileHitsOnlyItsTargetExplodesAndLeavesItsTrail () {
		// The projectile has speed 10, so in 0.5 s it covers 5 units and passes the bystander at y
		// = 2 before reaching the target at y = 4.
		Projectile prefab = Shot<Projectile>(10);
		prefab.explosionPrefab = Make("Explosion", prefabs);
		prefab.explosionPrefab.AddComponent<Light>();
		Make("Trail", prefab.gameObject).AddComponent<ParticleSystem>();
		Weapon weapon = Arm(Make("Gun"), 10, prefab.gameObject);
		weapon.damage = 30;
		Health bystander = Body(Make("Bystander", null, 0, 2), Health.Owner.Enemy);
		Health target = Body(Make("Target", null, 0, 4), Health.Owner.Enemy);
		// This one frame activates the scene so that components start before Fire is called.
		Run(STEP);

		GameObject shot = weapon.Fire(target.gameObject);
		ParticleSystem trail = shot.GetComponentsInChildren<ParticleSystem>()[0];
		Run(0.5f);
		// The bystander stays at 100 because the shot only hits its own target, which drops by the
		// weapon's 30 damage.
		Assert.Equal((100, 70), (bystander.CurrentHealth, target.CurrentHealth));
		Assert.True(shot == null);
		// The template's Light sits under the inactive prefabs object, so only the spawned
		// explosion's Light is counted.
		Assert.Equal(1, Count<Light>());
		// The trail survives the shot by being detached to the top level.
		Assert.True(trail != null && trail.transform.parent == null);

		GameObject stray = weapon.Fire(Make("Far", null, 0, 1000));
		Run(4.9f);
		// The stray shot is still alive 4.9 s after firing, while the trail detached earlier is
		// gone by then.
		Assert.True(stray != null && trail == null);
		Run(0.2f);
		// The stray shot is gone between 4.9 s and 5.1 s after it was fired.
		Assert.True(stray == null);
	}

	[Fact]
	public void MissileTurnsOntoItsTargetAndIsGonePastMaxRange () {
		// At speed 6 and a maxRange of 12, a missile has flown its range after 2 s, which is what
		// the stray check below brackets.
		Missile prefab = Shot<Missile>(6);
		prefab.turnRate = 180;
		prefab.maxRange = 12;
		Weapon weapon = Arm(Make("Launcher"), 30, prefab.gameObject);
		weapon.damage = 10;
		Health target = Body(Make("Target", null, 0, 6), Health.Owner.Enemy);
		Run(STEP);

		weapon.Fire(target.gameObject);
		// Launched straight up, it must turn to reach the target's new place.
		target.transform.position = new Vector3(6, 0, 0);
		Run(1.9f);
		// The hit takes the weapon's 10 damage off 100.
		Assert.Equal(90, target.CurrentHealth);

		GameObject stray = weapon.Fire(Make("Far", null, 0, 1000));
		Run(1.9f);
		// At 1.9 s the stray has flown 11.4 units, short of 12, so it still exists.
		Assert.True(stray != null);
		Run(0.2f);
		// At 2.1 s it has flown 12.6 units, past maxRange, so it is gone.
		Assert.True(stray == null);

		// The launch spread is a yaw about the missile's own up, however it was launched.
		Quaternion launch = Quaternion.LookRotation(new Vector3(1, 1, 0));
		// Three missiles are made straight from the template with a tilted launch rotation, so
		// they are not fired by the weapon.
		GameObject[] spread = Enumerable.Range(0, 3).Select(i => (GameObject) Object.Instantiate(prefab.gameObject, Vector3.zero, launch)).ToArray();
		Run(STEP);
		// A dot product of 1 means each missile's up still matches the launch up after its first
		// frame.
		Assert.All(spread, m => Assert.Equal(1.0f, Vector3.Dot(m.transform.up, launch * Vector3.up), 3));
	}

	/// <summary>
	/// Receives the OnKilled message that Health is expected to send on death, and records that it
	/// came.
	/// </summary>
	class Mortal : MonoBehaviour {
		public bool killed;

		void OnKilled () {
			killed = true;
		}
	}

	[Fact]
	public void HealthTakesWhatIsLeftDiesAtZeroAndRepairsUpToMax () {
		Health health = Body(Make("Hull", null, 3, 4), Health.Owner.Player, 20);
		health.deathPrefab = Make("Wreck", prefabs);
		health.deathPrefab.AddComponent<Light>();
		Mortal mortal = health.gameObject.AddComponent<Mortal>();
		Run(STEP);

		// While health remains, the full 5 is taken and returned.
		Assert.Equal(5, health.Damage(5));
		health.Repair(100);
		Assert.Equal(20, health.CurrentHealth);
		// Only the 20 still left is taken, out of 30.
		Assert.Equal(20, health.Damage(30));
		// A hull already at zero takes nothing.
		Assert.Equal(0, health.Damage(5));
		Assert.True(mortal.killed);
		Run(STEP);
		// The hull is destroyed one frame after it dies.
		Assert.True(health == null);
		Assert.Equal(1, Count<Light>());
		// The wreck is spawned where the hull stood.
		Assert.Equal(new Vector3(3, 4, 0), ((Light) GameObject.FindObjectOfType(typeof(Light))).transform.position);
	}

	[Fact]
	public void ExplosionDriftsFadesAndGoesOnceItsParticlesHaveComeAndGone () {
		GameObject obj = Make("Explosion");
		obj.AddComponent<Explosion>().SetVelocity(new Vector3(2, 0, 0));
		Light light = obj.AddComponent<Light>();
		ProFlare flare = obj.AddComponent<ProFlare>();
		ParticleSystem sparks = obj.AddComponent<ParticleSystem>();
		sparks.loop = false;
		sparks.duration = 0.2f;
		sparks.emissionRate = 50;
		sparks.startLifetime = 0.3f;

		// 0.3 s is 15 frames, so a drift of 2 units per second gives x = 0.6.
		Run(0.3f);
		Assert.Equal(0.6f, obj.transform.position.x, 3);
		// This expects the light's intensity to be multiplied by 0.95 once per frame over the 15
		// frames.
		Assert.Equal(System.MathF.Pow(0.95f, 15), light.intensity, 3);
		Assert.True(flare.enabled);
		// The flare's tint alpha follows the light's intensity.
		Assert.Equal(light.intensity, flare.GlobalTintColor.a);
		// Sparks are emitted for 0.2 s and each lives 0.3 s, so particles remain until about 0.5
		// s.
		Assert.True(obj != null);
		Run(0.3f);
		// By 0.6 s all the particles have died, and the explosion has removed itself.
		Assert.True(obj == null);
	}

	[Fact]
	public void ParticleAutodestructWaitsForItsFirstParticleThenGoesWhenAllAreGone () {
		GameObject obj = Make("Smoke");
		obj.AddComponent<ParticleAutodestruct>();
		ParticleSystem puff = Make("Puff", obj).AddComponent<ParticleSystem>();
		puff.startLifetime = 0.3f;
		puff.enableEmission = false;
		Run(0.5f);
		// With emission off, no particle has appeared yet, so the object waits rather than being
		// removed.
		Assert.True(obj != null);

		puff.enableEmission = true;
		Run(0.2f);
		puff.Stop();
		Run(0.2f);
		// Emission stopped 0.2 s ago, and particles live 0.3 s, so some are still alive.
		Assert.True(obj != null);
		Run(0.2f);
		// At 0.4 s after the stop, every particle has expired, and the object is gone.
		Assert.True(obj == null);
	}

	[Fact]
	public void HullBurnShowsFireOnlyBelowBurnAt () {
		Health health = Body(Make("Hull"), Health.Owner.Enemy);
		HullBurn burn = health.gameObject.AddComponent<HullBurn>();
		burn.health = health;
		burn.burnAt = 0.5f;
		burn.emitter = Make("Fire", health.gameObject);
		ParticleSystem fire = burn.emitter.AddComponent<ParticleSystem>();
		fire.emissionRate = 1000;

		Run(0.5f);
		// At full health, the fire emits nothing.
		Assert.Equal(0, fire.particleCount);
		// Taking 90 leaves 10 of 100, which the test expects to fall below a burnAt of 0.5.
		health.Damage(90);
		Run(0.5f);
		Assert.NotEqual(0, fire.particleCount);
	}

	[Fact]
	public void RotateTurns360DegreesEachPeriod () {
		Rotate rotate = Make("Moon").AddComponent<Rotate>();
		rotate.period = 2;
		Rotate tilted = Make("Ring").AddComponent<Rotate>();
		tilted.period = 2;
		tilted.axis = new Vector3(1, 1, 0);
		// With a period of 2, 0.5 s is a quarter turn, which swings forward from +z onto +x about
		// the default axis.
		Run(0.5f);
		Vector3 forward = rotate.transform.forward;
		Assert.Equal(1.0f, forward.x, 3);
		Assert.Equal(0.0f, forward.z, 3);
		// A quarter turn about the diagonal axis leaves forward square to it.
		Vector3 tiltedForward = tilted.transform.forward;
		Assert.Equal(0.0f, tiltedForward.z, 3);
		// Forward stays square to the axis (1, 1, 0) when x + y = 0, which is the check made here.
		Assert.Equal(-tiltedForward.x, tiltedForward.y, 3);
	}
}
