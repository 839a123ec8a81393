// Stand-in for the pathfinding package's Seeker, Path, GraphNode and OnPathDelegate, written from their callers.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Pathfinding
{
	public delegate void OnPathDelegate (Path p);

	public class GraphNode { }

	public class Path
	{
		public List<Vector3> vectorPath = new List<Vector3> ();
	}

	/// <summary>
	/// Lays a path along the arc about the world origin, where the planet sits, with points no farther
	/// apart than spacing, and hands it on at its next Update, as the real search is not immediate.
	/// </summary>
	public class Seeker : MonoBehaviour
	{
		public OnPathDelegate pathCallback;
		public float spacing = 1;
		Path pending;
		OnPathDelegate pendingCallback;

		public Path StartPath (Vector3 start, Vector3 end, OnPathDelegate callback, int graphMask)
		{
			Path p = new Path ();
			float startRadius = start.magnitude, endRadius = end.magnitude;
			double angle = Math.Acos (Math.Clamp (Vector3.Dot (start.normalized, end.normalized), -1, 1));
			double length = Math.Max (angle * (startRadius + endRadius) / 2, Vector3.Distance (start, end));
			int steps = Math.Max (1, (int)Math.Ceiling (length / spacing));
			for (int i = 0; i <= steps; i++) {
				float t = (float)i / steps;
				p.vectorPath.Add (Slerp (start.normalized, end.normalized, angle, t) * (startRadius + (endRadius - startRadius) * t));
			}
			pending = p;
			pendingCallback = callback ?? pathCallback;
			return p;
		}

		static Vector3 Slerp (Vector3 a, Vector3 b, double angle, float t)
		{
			if (angle < 1e-4) {
				return (a + (b - a) * t).normalized;
			}
			double s = Math.Sin (angle);
			return a * (float)(Math.Sin ((1 - t) * angle) / s) + b * (float)(Math.Sin (t * angle) / s);
		}

		void Update ()
		{
			if (pending != null) {
				Path p = pending;
				OnPathDelegate callback = pendingCallback;
				pending = null;
				callback (p);
			}
		}
	}
}
