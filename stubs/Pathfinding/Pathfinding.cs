// Stand-in for the pathfinding plug-in: Seeker, Path, OnPathDelegate and Pathfinding.Util.Guid. The stand-in world has no obstacles, so a path is its two ends.
using System.Collections.Generic;
using UnityEngine;

namespace Pathfinding
{
	public delegate void OnPathDelegate(Path p);

	public class Path
	{
		public List<Vector3> vectorPath;
		public bool error;
	}

	public class Seeker : MonoBehaviour
	{
		public Path StartPath(Vector3 start, Vector3 end, OnPathDelegate callback)
		{
			var path = new Path { vectorPath = new List<Vector3> { start, end } };
			callback(path);
			return path;
		}
	}
}

namespace Pathfinding.Util
{
	public struct Guid
	{
		string text;
		public static Guid NewGuid() { return new Guid { text = System.Guid.NewGuid().ToString() }; }
		public override string ToString() { return text; }
	}
}
