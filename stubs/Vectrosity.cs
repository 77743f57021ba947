// Stand-in for Vectrosity, a line-drawing asset for Unity that no registry serves. The renderer is
// not rebuilt: VectorManager keeps each line with the object it tracks and says so on the console.
using System.Collections.Generic;
using UnityEngine;

namespace Vectrosity
{
	public enum Visibility
	{
		Dynamic
	}

	public enum Brightness
	{
		None
	}

	public class VectorLine
	{
		public readonly string name;
		public readonly Vector3[] points;
		public readonly Color[] colors;
		public readonly float width;

		public VectorLine(string name, Vector3[] points, Color[] colors, float width)
		{
			this.name = name;
			this.points = points;
			this.colors = colors;
			this.width = width;
		}
	}

	public static class VectorManager
	{
		public static bool useDraw3D;
		public static readonly Dictionary<GameObject, VectorLine> trackedLines = new Dictionary<GameObject, VectorLine>();

		public static void ObjectSetup(GameObject gameObject, VectorLine line, Visibility visibility, Brightness brightness)
		{
			trackedLines[gameObject] = line;
			Debug.Log("VectorManager tracks line " + line.name + " on " + gameObject.name + " (" + visibility + ", brightness " + brightness + (useDraw3D ? ", 3D" : "") + ")");
		}
	}
}
