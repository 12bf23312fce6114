// Stand-in for the Unity engine's objects and components: only the members that the scripts in src/
// call, plus what the example host needs to build a scene. Not Unity itself.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		public static implicit operator bool(Object o) { return o != null; }
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true;
		public readonly Transform transform;

		/// <summary>A new object joins the loaded scene.</summary>
		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }

		/// <summary>The active object of that name, or null.</summary>
		public static GameObject Find(string name)
		{
			return Engine.objects.Find(o => o.active && o.name == name);
		}

		public void SetActive(bool value) { active = value; }

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public Component GetComponent(Type type) { return components.Find(type.IsInstanceOfType); }

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

		/// <summary>Calls the method of that name on every component that has it; logs an error where none has.</summary>
		public void SendMessage(string methodName, object value = null)
		{
			bool received = false;
			foreach (Component component in components.ToArray())
				received |= Engine.Call(component, methodName, value);
			if (!received)
				Engine.Print("error: SendMessage " + methodName + " has no receiver");
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public AudioSource audio { get { return gameObject.audio; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
		public Renderer renderer { get { return gameObject.GetComponent<Renderer>(); } }
	}

	public class MonoBehaviour : Component
	{
		/// <summary>Runs the routine to its first yield at once; the frame resumes it when its wait is over.</summary>
		public void StartCoroutine(IEnumerator routine) { Engine.Resume(routine); }

		/// <summary>Calls the method of that name once time seconds have gone by.</summary>
		public void Invoke(string methodName, float time) { StartCoroutine(Later(methodName, time)); }

		IEnumerator Later(string methodName, float time)
		{
			yield return new WaitForSeconds(time);
			Engine.Call(this, methodName);
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;

		public void LookAt(Transform target) { rotation = Quaternion.LookRotation(target.position - position); }
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public bool freezeRotation;
		public float mass = 1f;
		public float drag;

		/// <summary>One 0.02 s step of the force.</summary>
		public void AddForce(float x, float y, float z)
		{
			velocity = velocity + new Vector3(x, y, z) * (0.02f / mass);
		}
	}

	public class Collider : Component { }

	public class Collision
	{
		public readonly GameObject gameObject;

		public Collision(GameObject other) { gameObject = other; }
	}

	public class AudioClip : Object { }

	public class AudioSource : Component
	{
		public AudioClip clip;
		public bool loop;
		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
			Engine.Print("play " + clip.name + (loop ? " (loop)" : ""));
		}

		public void Stop()
		{
			isPlaying = false;
			Engine.Print("stop " + clip.name);
		}

		public void PlayOneShot(AudioClip sound) { Engine.Print("sound " + sound.name); }
	}

	public class Texture : Object
	{
		public int width;
		public int height;
	}

	public class Material
	{
		readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
		readonly Dictionary<string, Vector2> scales = new Dictionary<string, Vector2>();

		public void SetTextureOffset(string property, Vector2 offset) { offsets[property] = offset; }
		public void SetTextureScale(string property, Vector2 scale) { scales[property] = scale; }
		public Vector2 GetTextureOffset(string property) { return offsets.GetValueOrDefault(property); }
		public Vector2 GetTextureScale(string property) { return scales.GetValueOrDefault(property); }
	}

	public class Renderer : Component
	{
		public Material material = new Material();
	}

	public class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}
}
