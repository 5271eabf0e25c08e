// Stand-in for the Unity engine: time, input, logging, rays, rendering state, animation and navigation,
// each as plain as the scripts allow. Nothing is drawn and there is no navigation mesh.
using System;
using System.Collections.Generic;
using Numerics = System.Numerics;

namespace UnityEngine {

public static class Time {
	public static float deltaTime {
		get { return 0.02f; }
	}
}

public static class Input {
	/// Stands in for the touch screen: the caller sets it.
	public static int touchCount;
}

public static class Debug {
	public static void Log(object message) {
		Console.WriteLine(message);
	}

	public static void DrawRay(Vector3 start, Vector3 dir, Color color) {
	}
}

[AttributeUsage(AttributeTargets.Field)]
public class HideInInspector : Attribute {
}

public class WaitForSeconds {
	internal readonly float seconds;

	public WaitForSeconds(float seconds) {
		this.seconds = seconds;
	}
}

/// A sphere of radius around its object's position.
public class Collider : Component {
	public float radius = 0.5f;
}

public struct RaycastHit {
	public Collider collider;
}

public static class Physics {
	/// The nearest collider in front of the ray; one the ray starts inside is not met.
	public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo) {
		hitInfo = new RaycastHit();
		float nearest = float.PositiveInfinity;
		Numerics.Vector3 d = Numerics.Vector3.Normalize(direction.N);
		foreach (GameObject go in Scene.objects) {
			Collider collider = go.GetComponent<Collider>();
			if (!collider || !go.activeSelf)
				continue;
			Numerics.Vector3 fromCentre = origin.N - go.transform.position.N;
			float along = Numerics.Vector3.Dot(fromCentre, d);
			float outside = fromCentre.LengthSquared() - collider.radius * collider.radius;
			float distance = -along - MathF.Sqrt(along * along - outside);
			if (outside >= 0f && distance >= 0f && distance < nearest) {
				nearest = distance;
				hitInfo.collider = collider;
			}
		}
		return hitInfo.collider;
	}
}

public class Material {
	readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

	public Color GetColor(string name) {
		colors.TryGetValue(name, out Color color);
		return color;
	}

	public void SetColor(string name, Color color) {
		colors[name] = color;
	}
}

public class Renderer : Component {
	public bool enabled = true;
	public Material material = new Material();
}

public class Animator : Component {
	readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

	public void SetBool(string name, bool value) {
		bools[name] = value;
	}

	public bool GetBool(string name) {
		return bools.TryGetValue(name, out bool value) && value;
	}
}

/// Moves its object straight toward the destination at its speed, each frame, until within
/// stoppingDistance.
public class NavMeshAgent : Component {
	public float speed = 3.5f;
	public float stoppingDistance;
	Vector3? destination;

	public float remainingDistance {
		get { return Vector3.Distance(transform.position, destination ?? transform.position); }
	}

	public bool SetDestination(Vector3 target) {
		destination = target;
		return true;
	}

	void Update() {
		float distance = remainingDistance;
		if (distance > stoppingDistance)
			transform.position = Vector3.From(Numerics.Vector3.Lerp(transform.position.N, destination.Value.N, Math.Min(1f, speed * Time.deltaTime / distance)));
	}
}
}

namespace UnityEngine.UI {
	/// Lets `using UnityEngine.UI;` resolve; the scripts use nothing from it.
	internal class Placeholder {
	}
}
