// A plain stand-in for the Unity engine, which can't run here: only the members that the scripts
// call, doing their real work, and the engine's own part (Engine) that runs the scene frame by frame.
// No renderer and no physics step.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Numerics = System.Numerics;

namespace UnityEngine
{
	/// <summary>
	/// Base of everything in a scene; a missing one tests false.
	/// </summary>
	public class Object
	{
		/// <summary>
		/// A new object in the scene with copies of the original's components, at position and rotation.
		/// </summary>
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			GameObject copy = new GameObject ();
			copy.tag = ((GameObject) original).tag;
			foreach (Component component in ((GameObject) original).components)
			{
				if (!(component is Transform))
					copy.Attach ((Component) component.MemberwiseClone ());
			}
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		/// <summary>
		/// Every component of type T on the scene's objects.
		/// </summary>
		public static T[] FindObjectsOfType<T> () where T : Component
		{
			return Engine.scene.SelectMany (g => g.components.OfType<T> ()).ToArray ();
		}

		public static implicit operator bool (Object exists)
		{
			return (object) exists != null;
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> components = new List<Component> ();

		public GameObject ()
		{
			transform = AddComponent<Transform> ();
			Engine.scene.Add (this);
		}

		public T GetComponent<T> () where T : Component
		{
			return (T) components.Find (c => c is T);
		}

		public T AddComponent<T> () where T : Component, new ()
		{
			T component = new T ();
			Attach (component);
			return component;
		}

		/// <summary>
		/// Puts the component on this object and wakes it, as adding it does in Unity.
		/// </summary>
		internal void Attach (Component component)
		{
			component.gameObject = this;
			components.Add (component);
			MonoBehaviour behaviour = component as MonoBehaviour;
			if (behaviour != null)
			{
				behaviour.started = false;
				behaviour.Call ("Awake");
			}
		}

		public static GameObject FindGameObjectWithTag (string tag)
		{
			return Engine.scene.Find (g => g.tag == tag);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public T GetComponent<T> () where T : Component
		{
			return gameObject.GetComponent<T> ();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	/// <summary>
	/// A script: the engine calls its Awake, Start and Update, public or private.
	/// </summary>
	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		internal void Call (string method)
		{
			MethodInfo found = GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (found != null)
				found.Invoke (this, null);
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;

		public Vector3 forward
		{
			get { return rotation * new Vector3 (0, 0, 1); }
		}

		public void LookAt (Transform target)
		{
			LookAt (target.position);
		}

		public void LookAt (Vector3 worldPosition)
		{
			rotation = Quaternion.LookRotation (worldPosition - position);
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		internal Vector3 (Numerics.Vector3 v) : this (v.X, v.Y, v.Z)
		{
		}

		internal Numerics.Vector3 numerics
		{
			get { return new Numerics.Vector3 (x, y, z); }
		}

		public static Vector3 operator + (Vector3 a, Vector3 b)
		{
			return new Vector3 (a.numerics + b.numerics);
		}

		public static Vector3 operator - (Vector3 a, Vector3 b)
		{
			return new Vector3 (a.numerics - b.numerics);
		}

		public static Vector3 operator * (Vector3 a, float d)
		{
			return new Vector3 (a.numerics * d);
		}

		public static float Distance (Vector3 a, Vector3 b)
		{
			return (a.numerics - b.numerics).Length ();
		}

		public static Vector3 MoveTowards (Vector3 current, Vector3 target, float maxDistanceDelta)
		{
			float distance = Distance (current, target);
			return distance <= maxDistanceDelta ? target : current + (target - current) * (maxDistanceDelta / distance);
		}

		public override string ToString ()
		{
			return string.Format ("({0:F1}, {1:F1}, {2:F1})", x, y, z);
		}
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public static Quaternion identity
		{
			get { return new Quaternion { w = 1 }; }
		}

		/// <summary>
		/// The rotation that turns the z axis to forward and keeps the y axis up.
		/// </summary>
		public static Quaternion LookRotation (Vector3 forward)
		{
			Numerics.Vector3 f = Numerics.Vector3.Normalize (forward.numerics);
			Numerics.Vector3 r = Numerics.Vector3.Normalize (Numerics.Vector3.Cross (Numerics.Vector3.UnitY, f));
			Numerics.Vector3 u = Numerics.Vector3.Cross (f, r);
			Numerics.Quaternion q = Numerics.Quaternion.CreateFromRotationMatrix (new Numerics.Matrix4x4 (r.X, r.Y, r.Z, 0, u.X, u.Y, u.Z, 0, f.X, f.Y, f.Z, 0, 0, 0, 0, 1));
			return new Quaternion { x = q.X, y = q.Y, z = q.Z, w = q.W };
		}

		public static Vector3 operator * (Quaternion rotation, Vector3 point)
		{
			return new Vector3 (Numerics.Vector3.Transform (point.numerics, new Numerics.Quaternion (rotation.x, rotation.y, rotation.z, rotation.w)));
		}
	}

	/// <summary>
	/// A plain state machine: the current state is the bool last set true that is still true, and
	/// each state's clip lasts the length that the scene gives it in clipLengths.
	/// </summary>
	public class Animator : Behaviour
	{
		public Dictionary<string, float> clipLengths = new Dictionary<string, float> ();
		List<string> setTrue = new List<string> ();

		public void SetBool (string name, bool value)
		{
			setTrue.Remove (name);
			if (value)
				setTrue.Add (name);
		}

		public bool GetBool (string name)
		{
			return setTrue.Contains (name);
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo (int layerIndex)
		{
			string state = setTrue.Count > 0 ? setTrue[setTrue.Count - 1] : "";
			float length;
			clipLengths.TryGetValue (state, out length);
			return new AnimatorStateInfo (state, length);
		}
	}

	public struct AnimatorStateInfo
	{
		string name;
		public float length;

		internal AnimatorStateInfo (string name, float length)
		{
			this.name = name;
			this.length = length;
		}

		public bool IsName (string name)
		{
			return this.name == name;
		}
	}

	public class Rigidbody : Component
	{
		public bool useGravity = true;
		public bool isKinematic;
		public Vector3 velocity;
	}

	public static class Time
	{
		public static float timeScale = 1;
		public static float realtimeSinceStartup;
		public static float deltaTime;
	}

	public static class Debug
	{
		public static void Log (object message)
		{
			System.Console.WriteLine (message);
		}
	}

	/// <summary>
	/// The engine's own part: the scene and its frames.
	/// </summary>
	public static class Engine
	{
		internal static List<GameObject> scene = new List<GameObject> ();

		/// <summary>
		/// Unloads the scene and sets the clock back, as starting the game anew.
		/// </summary>
		public static void NewScene ()
		{
			scene.Clear ();
			Time.timeScale = 1;
			Time.realtimeSinceStartup = 0;
		}

		/// <summary>
		/// Runs one frame that lasts seconds of real time: Start once on each enabled script before
		/// its first Update, then Update on every enabled one.
		/// </summary>
		public static void Frame (float seconds)
		{
			Time.realtimeSinceStartup += seconds;
			Time.deltaTime = seconds * Time.timeScale;
			MonoBehaviour[] behaviours = scene.SelectMany (g => g.components.OfType<MonoBehaviour> ()).Where (b => b.enabled).ToArray ();
			foreach (MonoBehaviour behaviour in behaviours)
			{
				if (!behaviour.started)
				{
					behaviour.started = true;
					behaviour.Call ("Start");
				}
			}
			foreach (MonoBehaviour behaviour in behaviours)
				behaviour.Call ("Update");
		}
	}
}
