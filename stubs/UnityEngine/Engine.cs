// A plain stand-in for the Unity engine (not Unity's code): time, input, physics, particles, light,
// sound and UI text, with only the members that the game calls, and Host, which runs the frames.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public enum KeyCode { Alpha3, Alpha4, Escape, KeypadMinus, KeypadPlus }

	public static class Time {
		/// <summary>The frame's seconds times timeScale.</summary>
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1.0f;
	}

	public static class Input {
		internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), pressed = new HashSet<KeyCode>();

		public static bool GetKey (KeyCode key) {
			return held.Contains(key);
		}

		public static bool GetKeyDown (KeyCode key) {
			return pressed.Contains(key);
		}
	}

	public static class Debug {
		/// <summary>True, as in Unity's editor.</summary>
		public static bool isDebugBuild {
			get { return true; }
		}

		public static void LogWarning (object message) {
			Console.Error.WriteLine(message);
		}
	}

	/// <summary>A sphere around its object's position.</summary>
	public class Collider : Component {
		public float radius = 0.5f;
		public bool isTrigger;
	}

	public class Rigidbody : Component {
		public Vector3 velocity;
	}

	public static class Physics {
		private static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		public static Collider[] OverlapSphere (Vector3 position, float radius) {
			return Host.All(typeof(Collider)).Cast<Collider>().Where(c => Vector3.Distance(c.transform.position, position) <= radius + c.radius).ToArray();
		}

		/// <summary>Moves each rigidbody by its velocity, then sends OnTriggerEnter to both objects of
		/// each pair that starts to overlap where one collider is a trigger.</summary>
		internal static void Step () {
			foreach (Rigidbody body in Host.All(typeof(Rigidbody)).ToList()) {
				body.transform.position += body.velocity * Time.deltaTime;
			}
			Collider[] colliders = Host.All(typeof(Collider)).Cast<Collider>().ToArray();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < colliders.Length; i++) {
				for (int j = i + 1; j < colliders.Length; j++) {
					Collider a = colliders[i], b = colliders[j];
					if ((a.isTrigger || b.isTrigger) && Vector3.Distance(a.transform.position, b.transform.position) <= a.radius + b.radius) {
						now.Add((a, b));
						if (!touching.Contains((a, b)) && !touching.Contains((b, a))) {
							a.gameObject.SendMessage("OnTriggerEnter", b, SendMessageOptions.DontRequireReceiver);
							b.gameObject.SendMessage("OnTriggerEnter", a, SendMessageOptions.DontRequireReceiver);
						}
					}
				}
			}
			touching = now;
		}
	}

	/// <summary>Emits emissionRate particles a second while emitting; each lives startLifetime
	/// seconds. One that does not loop stops emitting after duration.</summary>
	public class ParticleSystem : Component {
		public float duration = 1.0f, emissionRate = 10.0f, startLifetime = 1.0f;
		public bool loop = true, enableEmission = true;
		private readonly List<float> ages = new List<float>();
		private float time, due;
		private bool stopped;

		public int particleCount {
			get { return ages.Count; }
		}

		public void Stop () {
			stopped = true;
		}

		internal void Simulate (float dt) {
			for (int i = ages.Count - 1; i >= 0; i--) {
				if ((ages[i] += dt) >= startLifetime) {
					ages.RemoveAt(i);
				}
			}
			time += dt;
			if (enableEmission && !stopped && (loop || time <= duration)) {
				for (due += emissionRate * dt; due >= 1.0f; due--) {
					ages.Add(0.0f);
				}
			}
		}
	}

	public class Light : Behaviour {
		public float intensity = 1.0f;
	}

	public class AudioClip : Object { }

	public class Sprite : Object { }

	public class AudioSource : Behaviour {
		/// <summary>Plays nothing: there is no sound device.</summary>
		public static void PlayClipAtPoint (AudioClip clip, Vector3 position) { }
	}

	/// <summary>The host's side of the engine: runs frames, presses keys and empties the scene.</summary>
	public static class Host {
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<(Object, float)> doomed = new List<(Object, float)>();
		internal static float now;

		internal static IEnumerable<Component> All (Type type) {
			return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).Where(type.IsInstanceOfType);
		}

		/// <summary>One frame: Start for new scripts, physics, Update, particles, then the destroys
		/// that are due.</summary>
		public static void Frame (float seconds) {
			Time.deltaTime = seconds * Time.timeScale;
			now += Time.deltaTime;
			List<MonoBehaviour> scripts = All(typeof(MonoBehaviour)).Cast<MonoBehaviour>().Where(b => b.enabled).ToList();
			foreach (MonoBehaviour b in scripts.Where(b => !b.started)) {
				b.started = true;
				b.Call("Start");
			}
			Physics.Step();
			foreach (MonoBehaviour b in scripts) {
				if (b.enabled && b.gameObject.activeInHierarchy) {
					b.Call("Update");
				}
			}
			foreach (ParticleSystem p in All(typeof(ParticleSystem)).ToList()) {
				p.Simulate(Time.deltaTime);
			}
			foreach ((Object obj, float at) in doomed.Where(d => d.Item2 <= now).ToList()) {
				doomed.Remove((obj, at));
				Kill(obj);
			}
			Input.pressed.Clear();
		}

		private static void Kill (Object obj) {
			if (obj is Component c) {
				c.gameObject.components.Remove(c);
			}
			else if (obj is GameObject go) {
				go.transform.parent?.children.Remove(go.transform);
				objects.Remove(go);
				go.components.ForEach(c => c.destroyed = true);
				go.transform.children.ToList().ForEach(t => Kill(t.gameObject));
			}
			obj.destroyed = true;
		}

		/// <summary>Presses a key: GetKeyDown is true in the next frame, GetKey until Release.</summary>
		public static void Press (KeyCode key) {
			Input.held.Add(key);
			Input.pressed.Add(key);
		}

		public static void Release (KeyCode key) {
			Input.held.Remove(key);
		}

		/// <summary>Empties the scene and resets time and keys, for tests.</summary>
		public static void Clear () {
			objects.Clear();
			doomed.Clear();
			Input.held.Clear();
			Input.pressed.Clear();
			Time.timeScale = 1.0f;
		}
	}
}

namespace UnityEngine.UI {

	public class Text : MonoBehaviour {
		public string text;
	}
}
