// Stand-in for the Unity engine: game objects, components and the host's frame loop, only as far as
// the scripts and a scene built from them need.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

public class Object {
	internal bool destroyed;

	/// False for null or destroyed objects.
	public static implicit operator bool(Object obj) {
		return obj != null && !obj.destroyed;
	}

	/// Removes the game object after the frame in which the delay is over.
	public static void Destroy(Object obj, float t = 0f) {
		Scene.destroys.Add(((GameObject)obj, Scene.time + t));
	}

	/// A copy of the game object with copies of its components as they are now, placed there, active
	/// and awake at once; it starts on its first frame.
	public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object {
		GameObject source = original as GameObject;
		GameObject copy = new GameObject(source.name);
		copy.transform.position = position;
		copy.transform.rotation = rotation;
		foreach (Component component in source.components.Skip(1)) {
			Component clone = (Component)component.MemberwiseClone();
			clone.gameObject = copy;
			clone.started = false;
			copy.components.Add(clone);
		}
		foreach (Component component in copy.components)
			Scene.Call(component, "Awake");
		return (T)(Object)copy;
	}
}

public class GameObject : Object {
	public string name;
	public bool activeSelf { get; private set; } = true;
	public Transform transform { get; }
	internal readonly List<Component> components = new List<Component>();

	public GameObject(string name) {
		this.name = name;
		transform = AddComponent<Transform>();
		Scene.objects.Add(this);
	}

	/// Adds the component and runs its Awake.
	public T AddComponent<T>() where T : Component, new() {
		T component = new T { gameObject = this };
		components.Add(component);
		Scene.Call(component, "Awake");
		return component;
	}

	public T GetComponent<T>() {
		return components.OfType<T>().FirstOrDefault();
	}

	public void SetActive(bool value) {
		activeSelf = value;
	}

	/// Calls the method, public or not, on each component that has it.
	public void SendMessage(string methodName) {
		foreach (Component component in components.ToArray())
			Scene.Call(component, methodName);
	}
}

public class Component : Object {
	internal bool started;

	public GameObject gameObject { get; internal set; }

	public Transform transform {
		get { return gameObject.transform; }
	}

	public T GetComponent<T>() {
		return gameObject.GetComponent<T>();
	}

	public void SendMessage(string methodName) {
		gameObject.SendMessage(methodName);
	}
}

public class MonoBehaviour : Component {
	public void StartCoroutine(IEnumerator routine) {
		Scene.Resume(this, routine);
	}
}

/// Position and rotation only: no parents or children.
public class Transform : Component {
	public Vector3 position;
	public Quaternion rotation = Quaternion.identity;

	public Vector3 TransformDirection(Vector3 direction) {
		return rotation * direction;
	}

	public void LookAt(Vector3 worldPosition) {
		rotation = Quaternion.LookRotation(worldPosition - position);
	}
}

/// The host's part: the scene's live objects and the frame loop that runs them.
public static class Scene {
	public static readonly List<GameObject> objects = new List<GameObject>();
	internal static float time;
	internal static readonly List<(GameObject obj, float due)> destroys = new List<(GameObject, float)>();
	static readonly List<(MonoBehaviour owner, IEnumerator routine, float due)> routines = new List<(MonoBehaviour, IEnumerator, float)>();

	public static void Clear() {
		objects.Clear();
		destroys.Clear();
		routines.Clear();
		time = 0f;
	}

	/// One frame of Time.deltaTime over the active objects: Start once before a component's first
	/// frame, FixedUpdate, Update, the coroutines whose wait is over, then the destroys that are due.
	public static void Frame() {
		time += Time.deltaTime;
		GameObject[] live = objects.ToArray();
		foreach (Component component in live.Where(go => go.activeSelf).SelectMany(go => go.components).ToArray()) {
			if (!component.started) {
				component.started = true;
				Call(component, "Start");
			}
		}
		Each(live, "FixedUpdate");
		Each(live, "Update");
		foreach (var routine in routines.Where(r => r.due <= time).ToArray()) {
			routines.Remove(routine);
			Resume(routine.owner, routine.routine);
		}
		foreach (var destroy in destroys.Where(d => d.due <= time).ToArray()) {
			destroys.Remove(destroy);
			destroy.obj.destroyed = true;
			destroy.obj.components.ForEach(component => component.destroyed = true);
			objects.Remove(destroy.obj);
			routines.RemoveAll(r => r.owner.gameObject == destroy.obj);
		}
	}

	static void Each(GameObject[] live, string method) {
		foreach (GameObject go in live)
			foreach (Component component in go.components.ToArray())
				if (go.activeSelf && component.started)
					Call(component, method);
	}

	internal static void Resume(MonoBehaviour owner, IEnumerator routine) {
		if (owner && routine.MoveNext())
			routines.Add((owner, routine, time + ((routine.Current as WaitForSeconds)?.seconds ?? 0f)));
	}

	internal static void Call(Component target, string method) {
		target.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, Type.EmptyTypes, null)
			?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, null, null);
	}
}
}
