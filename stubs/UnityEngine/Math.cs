// Stand-in for Unity's vector, rectangle and matrix types (only what the scripts use).
using static System.FormattableString;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
		public override string ToString() => Invariant($"({x:0.####}, {y:0.####})");
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	}

	/// <summary>Kept for the calls' sake: the scripts only ever pass no rotation.</summary>
	public struct Quaternion
	{
		public static Quaternion Euler(float x, float y, float z) => new Quaternion();
	}

	/// <summary>Translation and scale; rotation is not applied (the scripts use none).</summary>
	public struct Matrix4x4
	{
		internal Vector3 t, s;
		public static Matrix4x4 identity => new Matrix4x4 { s = new Vector3(1, 1, 1) };
		public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 scale) => new Matrix4x4 { t = pos, s = scale };
		internal Rect Apply(Rect r) => new Rect(r.x * s.x + t.x, r.y * s.y + t.y, r.width * s.x, r.height * s.y);
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public bool Contains(Vector3 p) => p.x >= x && p.x < x + width && p.y >= y && p.y < y + height;
		public bool Contains(Vector2 p) => Contains(new Vector3(p.x, p.y, 0));
		public override string ToString() => Invariant($"({x:0.##}, {y:0.##}, {width:0.##}, {height:0.##})");
	}
}
