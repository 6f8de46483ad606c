// Stand-in for the Unity engine, which is not rebuilt here: its vectors, rotations, colours and
// rectangles, computed for real. System.Numerics does the work.
using System;
using N = System.Numerics;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;
		
		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}
		
		public static Vector3 right { get { return new Vector3(1, 0, 0); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
		public static Vector3 back { get { return new Vector3(0, 0, -1); } }
		
		public Vector3 normalized { get { return N.Vector3.Normalize(this); } }
		
		public static Vector3 operator +(Vector3 a, Vector3 b) { return N.Vector3.Add(a, b); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return N.Vector3.Subtract(a, b); }
		public static Vector3 operator -(Vector3 a) { return -(N.Vector3)a; }
		public static Vector3 operator *(Vector3 a, float d) { return (N.Vector3)a * d; }
		
		public static Vector3 Scale(Vector3 a, Vector3 b)
		{
			return N.Vector3.Multiply(a, b);
		}
		
		public static Vector3 ProjectOnPlane(Vector3 vector, Vector3 planeNormal)
		{
			N.Vector3 normal = planeNormal;
			return N.Vector3.Subtract(vector, normal * N.Vector3.Dot(vector, normal) / normal.LengthSquared());
		}
		
		public static implicit operator N.Vector3(Vector3 v) { return new N.Vector3(v.x, v.y, v.z); }
		public static implicit operator Vector3(N.Vector3 v) { return new Vector3(v.X, v.Y, v.Z); }
		
		public override string ToString()
		{
			return string.Format("({0:0.0}, {1:0.0}, {2:0.0})", x, y, z);
		}
	}
	
	public struct Quaternion
	{
		public float x, y, z, w;
		
		const float Deg2Rad = (float)(Math.PI / 180);
		
		public Quaternion(float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}
		
		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }
		
		/// <summary>
		/// Turns z degrees about Z, then x about X, then y about Y.
		/// </summary>
		public static Quaternion Euler(float x, float y, float z)
		{
			return N.Quaternion.CreateFromYawPitchRoll(y * Deg2Rad, x * Deg2Rad, z * Deg2Rad);
		}
		
		public static Quaternion Euler(Vector3 euler)
		{
			return Euler(euler.x, euler.y, euler.z);
		}
		
		public static Quaternion operator *(Quaternion a, Quaternion b) { return N.Quaternion.Multiply(a, b); }
		
		public static Quaternion Inverse(Quaternion rotation)
		{
			return N.Quaternion.Inverse(rotation);
		}
		
		/// <summary>
		/// The rotation whose forward axis is forward and whose up axis leans towards upwards.
		/// </summary>
		public static Quaternion LookRotation(Vector3 forward, Vector3 upwards)
		{
			N.Vector3 f = N.Vector3.Normalize(forward);
			N.Vector3 r = N.Vector3.Normalize(N.Vector3.Cross(upwards, f));
			N.Vector3 u = N.Vector3.Cross(f, r);
			return N.Quaternion.CreateFromRotationMatrix(new N.Matrix4x4(r.X, r.Y, r.Z, 0, u.X, u.Y, u.Z, 0, f.X, f.Y, f.Z, 0, 0, 0, 0, 1));
		}
		
		/// <summary>
		/// The angle in degrees of the turn from a to b.
		/// </summary>
		public static float Angle(Quaternion a, Quaternion b)
		{
			float dot = Math.Min(Math.Abs(N.Quaternion.Dot(a, b)), 1f);
			return (float)(2 * Math.Acos(dot) / Deg2Rad);
		}
		
		public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
		{
			return N.Quaternion.Slerp(a, b, Math.Clamp(t, 0f, 1f));
		}
		
		public static implicit operator N.Quaternion(Quaternion q) { return new N.Quaternion(q.x, q.y, q.z, q.w); }
		public static implicit operator Quaternion(N.Quaternion q) { return new Quaternion(q.X, q.Y, q.Z, q.W); }
	}
	
	public struct Color
	{
		public float r, g, b, a;
		
		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}
	
	public struct Rect
	{
		public float x, y, width, height;
		
		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}
}
