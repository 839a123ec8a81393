/*
 * Names three collider shapes: sphere, capsule and ray.
 */
using UnityEngine;

namespace Pathfinding {
	public enum ColliderType {
		Sphere,
		Capsule,
		Ray
	}
}
