// A stand-in for the Unity engine: scene objects, components, sound and wheel colliders, plain
// state with no physics simulation.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public class GameObject {
		public string name;
		public bool active = true;
		public Transform transform = new Transform();
		internal List<Component> components = new List<Component>();

		public GameObject(string name) {
			this.name = name;
			Engine.objects.Add(this);
		}

		/// <summary>
		/// Unity calls Awake (and OnEnable) at once when a component is added; this stub calls
		/// neither, and Start follows only from Engine.Frame.
		/// </summary>
		public Component AddComponent(Type type) {
			Component component = (Component) Activator.CreateInstance(type);
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public Component GetComponent(Type type) {
			return components.Find(type.IsInstanceOfType);
		}
	}

	public class Component {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public Rigidbody rigidbody { get { return (Rigidbody) GetComponent(typeof(Rigidbody)); } }
		public AudioSource audio { get { return (AudioSource) GetComponent(typeof(AudioSource)); } }

		public Component GetComponent(Type type) {
			return gameObject.GetComponent(type);
		}
	}

	public class MonoBehaviour : Component {
		internal bool started;
	}

	// Positions only: a child's position follows its parent's, and nothing rotates.
	public class Transform {
		public Transform parent;
		public Vector3 localPosition;
		public Quaternion localRotation;
		public Vector3 up { get { return new Vector3(0, 1, 0); } }

		public Vector3 position {
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}
	}

	public class Rigidbody : Component {
		public Vector3 centerOfMass;
		public Vector3 velocity;
	}

	public class AudioClip {
		public string name;
	}

	public class AudioSource : Component {
		public AudioClip clip;
		public float pitch = 1;
		public bool isPlaying;

		public void Play() {
			isPlaying = true;
		}

		public void Stop() {
			isPlaying = false;
		}

		/// <summary>
		/// Prints the clip's name and ignores volumeScale, where Unity plays the clip.
		/// </summary>
		public void PlayOneShot(AudioClip clip, float volumeScale) {
			Console.WriteLine("PlayOneShot " + clip.name);
		}
	}

	public struct JointSpring {
		public float spring, damper;
	}

	public struct WheelFrictionCurve {
		public float extremumSlip, extremumValue, asymptoteSlip, asymptoteValue, stiffness;
	}

	public struct WheelHit {
		public Vector3 point;
	}

	// rpm is what physics would report: whoever drives the stand-in sets it.
	public class WheelCollider : Component {
		public float motorTorque, brakeTorque, steerAngle, rpm;
		public float radius = 0.5f, mass = 1, suspensionDistance = 0.3f;
		public JointSpring suspensionSpring;
		public WheelFrictionCurve forwardFriction, sidewaysFriction;

		// Flat ground at y = 0, hit when the wheel's bottom at full suspension reaches it.
		public bool GetGroundHit(out WheelHit hit) {
			Vector3 centre = transform.position;
			hit = new WheelHit();
			hit.point = new Vector3(centre.x, 0, centre.z);
			return centre.y - suspensionDistance - radius <= 0;
		}
	}

	public class Collision {
		public GameObject gameObject;
	}
}
