// Stand-in for the vector line add-on. Nothing is drawn: the lines that were drawn stay readable, with
// their points on screen, so that the host can print them.
using System.Collections.Generic;
using UnityEngine;

namespace Vectrosity
{
	public enum LineType { Continuous }

	public class VectorLine
	{
		internal static readonly List<VectorLine> _lines = new List<VectorLine>();
		private static Camera _camera3D;

		public readonly string name;
		public List<Vector3> points3;
		public bool active = true;
		public Color32 color;
		/// <summary>The points on screen as of the last Draw3D.</summary>
		public readonly List<Vector3> screenPoints = new List<Vector3>();

		public VectorLine(string name, List<Vector3> points, float width, LineType lineType)
		{
			this.name = name;
			points3 = points;
			_lines.Add(this);
		}

		public static IEnumerable<VectorLine> lines() { return _lines.ToArray(); }

		public static void SetCamera3D(Camera camera) { _camera3D = camera; }

		public static void Destroy(ref VectorLine line)
		{
			if (line != null) _lines.Remove(line);
			line = null;
		}

		public void SetColor(Color32 color) { this.color = color; }

		public void Draw3D()
		{
			screenPoints.Clear();
			foreach (Vector3 p in points3) screenPoints.Add(_camera3D.WorldToScreenPoint(p));
		}
	}
}
