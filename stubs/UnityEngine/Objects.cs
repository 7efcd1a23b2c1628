// Stand-in for the Unity 4 engine's scene objects (UnityEngine.GameObject and its components):
// only the members the scripts call, doing what the scripts expect of the engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public class Object
	{
		string objectName;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			// Only a GameObject can be cloned: a component throws InvalidCastException, whereas
			// Unity clones the component's object and returns the matching component.
			return ((GameObject)original).Clone(position, rotation);
		}

		// The object's root, and all under it, stay through Application.LoadLevel.
		public static void DontDestroyOnLoad(Object target)
		{
			((GameObject)target).keptOnLoad = true;
		}
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		internal bool keptOnLoad;
		internal readonly List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public Transform transform { get; private set; }
		public bool activeSelf { get; private set; } = true;
		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		/// <summary>
		/// Sends no OnEnable or OnDisable, as Unity does on a change; scripts only stop or resume
		/// being stepped.
		/// </summary>
		public void SetActive(bool value) { activeSelf = value; }

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }

		// Calls the method on every script of the object, with the value where the method takes one.
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool received = false;
			foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToList())
				received |= script.Call(methodName, value);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Engine.Print("SendMessage " + methodName + " has no receiver!");
		}

		// An active object by name, or by a path of names such as "UI Root/Camera/Panel".
		public static GameObject Find(string name)
		{
			string[] path = name.Split('/');
			return Engine.objects.FirstOrDefault(o => o.activeInHierarchy && o.EndsWith(path));
		}

		bool EndsWith(string[] path)
		{
			Transform t = transform;
			for (int i = path.Length - 1; i >= 0; i--, t = t.parent)
				if (t == null || t.name != path[i])
					return false;
			return true;
		}

		internal GameObject Root { get { return transform.parent == null ? this : transform.parent.gameObject.Root; } }

		internal GameObject Clone(Vector3 position, Quaternion rotation)
		{
			// Copies only this object's own components: children are not cloned and the clone
			// starts active whatever activeSelf was, while Unity copies the hierarchy and its
			// active state.
			GameObject clone = new GameObject(name + "(Clone)") { tag = tag };
			foreach (Component c in components.Where(c => !(c is Transform)))
				clone.components.Add(c.CopyTo(clone));
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			return clone;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public Animation animation { get { return GetComponent<Animation>(); } }

		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }

		internal virtual Component CopyTo(GameObject owner)
		{
			Component copy = (Component)MemberwiseClone();
			copy.gameObject = owner;
			return copy;
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		internal bool started;
		List<KeyValuePair<IEnumerator, float>> coroutines = new List<KeyValuePair<IEnumerator, float>>();

		// Runs the routine to its first yield; the frame loop resumes it from there.
		public void StartCoroutine(IEnumerator routine)
		{
			Resume(routine);
		}

		void Resume(IEnumerator routine)
		{
			if (!routine.MoveNext())
				return;
			WaitForSeconds wait = routine.Current as WaitForSeconds;
			// Anything but WaitForSeconds, yield null included, is due at once, so a routine
			// started in Update resumes in the same frame's coroutine pass; Unity waits a frame.
			coroutines.Add(new KeyValuePair<IEnumerator, float>(routine, Time.time + (wait == null ? 0 : wait.seconds)));
		}

		internal void RunCoroutines()
		{
			foreach (var c in coroutines.ToList())
			{
				if (Time.time < c.Value)
					continue;
				coroutines.Remove(c);
				Resume(c.Key);
			}
		}

		// Calls the named method, public or not; false when the script has none.
		internal bool Call(string methodName, object value = null)
		{
			var key = (GetType(), methodName);
			MethodInfo method;
			if (!methods.TryGetValue(key, out method))
				methods[key] = method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method == null)
				return false;
			try
			{
				method.Invoke(this, method.GetParameters().Length == 0 ? null : new[] { value });
			}
			catch (TargetInvocationException e)
			{
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
			return true;
		}

		internal override Component CopyTo(GameObject owner)
		{
			MonoBehaviour copy = (MonoBehaviour)base.CopyTo(owner);
			copy.started = false;
			copy.coroutines = new List<KeyValuePair<IEnumerator, float>>();
			return copy;
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute { }

	// Position and rotation are kept local to the parent; setting the parent keeps the world pose.
	public class Transform : Component
	{
		Transform parentTransform;

		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; } = Quaternion.identity;

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				parentTransform = value;
				position = p;
				rotation = r;
			}
		}

		public Vector3 position
		{
			get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
			set { localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position); }
		}

		public Quaternion rotation
		{
			get { return parent == null ? localRotation : parent.rotation * localRotation; }
			set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
		}

		public Vector3 localEulerAngles
		{
			get { return localRotation.eulerAngles; }
			set { localRotation = Quaternion.Euler(value); }
		}

		public Vector3 forward
		{
			get { return rotation * Vector3.forward; }
			set { rotation = Quaternion.LookRotation(value); }
		}

		public Vector3 up { get { return rotation * Vector3.up; } }

		// Moves along the object's own axes.
		public void Translate(Vector3 translation) { position += rotation * translation; }

		public void LookAt(Transform target) { forward = target.position - position; }

		public Vector3 InverseTransformDirection(Vector3 direction) { return Quaternion.Inverse(rotation) * direction; }

		public Vector3 InverseTransformPoint(Vector3 point) { return Quaternion.Inverse(rotation) * (point - position); }
	}

	// Moves its object by its velocity each physics step, falling when useGravity is on.
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public bool useGravity = true;
		public Vector3 centerOfMass;

		/// <summary>
		/// Runs once per frame with that frame's scaled deltaTime, not Unity's fixed timestep, and
		/// never applies angularVelocity, drag or collisions.
		/// </summary>
		internal void Step(float deltaTime)
		{
			if (useGravity)
				velocity += new Vector3(0, -9.81f, 0) * deltaTime;
			transform.position += velocity * deltaTime;
		}
	}

	// A box of the given size, centred on its object and aligned to the world axes.
	public class Collider : Component
	{
		public Vector3 size = new Vector3(1, 1, 1);
	}

	// What the host sends with OnCollisionEnter: the collider that was hit and the contacts.
	public class Collision
	{
		public Collider collider;
		public ContactPoint[] contacts = new ContactPoint[0];

		public GameObject gameObject { get { return collider.gameObject; } }
	}

	public struct ContactPoint
	{
		public Collider thisCollider, otherCollider;
	}

	public class Material
	{
		public Color color = Color.white;
	}

	public class Renderer : Component
	{
		public Material material = new Material();
	}

	public class Animation : Component
	{
		public void CrossFade(string animation) { Engine.Print(name + " plays " + animation); }
	}

	public class AudioClip : Object { }

	public class AudioSource : Component
	{
		public AudioClip clip;

		public void Play() { Engine.Print(name + " plays " + (clip == null ? "nothing" : clip.name)); }

		public void PlayOneShot(AudioClip clip) { Engine.Print(name + " plays once " + (clip == null ? "nothing" : clip.name)); }
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public class Camera : Behaviour
	{
		// The first active camera tagged "MainCamera".
		public static Camera main
		{
			get { return Engine.objects.Where(o => o.activeInHierarchy && o.tag == "MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
		}
	}

	public class CharacterJoint : Component
	{
		public float breakForce = float.PositiveInfinity;
		public Rigidbody connectedBody;
	}
}
