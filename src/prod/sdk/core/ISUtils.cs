/*
 * Static helpers for a Unity game. They merge a local value with a remote string to keep the lower
 * or higher of the two, open non-empty URLs, test parity, turn hex strings into colors and build
 * per-vertex mesh tangents from triangles, UVs and normals.
 */
using System;
using System.Globalization;
using UnityEngine;

public class ISUtils
{
	//! keeps the lower of the local and remote values; returns the kept value as a string
	public static string MergeMin<T>(ref T _value, string _remote) where T : IComparable<T>
	{
		return merge(ref _value, _remote, -1);
	}

	public static string MergeMax<T>(ref T _value, string _remote) where T : IComparable<T>
	{
		return merge(ref _value, _remote, 1);
	}

	static string merge<T>(ref T _value, string _remote, int _sign) where T : IComparable<T>
	{
		// The remote string is parsed with the invariant culture. With MergeMin, local 5 and
		// remote "3", the comparison is negative, times -1 is positive, so 3 is kept and "3"
		// returned; equal values keep the local one.
		T remote = (T)Convert.ChangeType(_remote, typeof(T), CultureInfo.InvariantCulture);
		if (remote.CompareTo(_value) * _sign > 0) _value = remote;
		return Convert.ToString(_value, CultureInfo.InvariantCulture);
	}

	public static void OpenUrl(string _url)
	{
		if (!string.IsNullOrEmpty(_url)) Application.OpenURL(_url);
	}

	public static bool IsOdd(int _n)
	{
		// Two's complement makes negative odd numbers pass too: -3 & 1 is 1.
		return (_n & 1) == 1;
	}

	public static Color HexToColor(string _hex)
	{
		return ISUnityUtils.HexToColor(_hex);
	}

	//! per-vertex tangents from positions, normals and uvs (Lengyel's method)
	public static void TangentSolver(Mesh _mesh)
	{
		Vector3[] v = _mesh.vertices, n = _mesh.normals;
		Vector2[] uv = _mesh.uv;
		int[] t = _mesh.triangles;
		Vector3[] tan1 = new Vector3[v.Length], tan2 = new Vector3[v.Length];
		// When UV and vertex counts differ, no triangle is accumulated. When UVs are degenerate (d
		// is 0), r is 0 and that triangle adds nothing.
		for (int i = 0; i + 2 < t.Length && uv.Length == v.Length; i += 3)
		{
			int a = t[i], b = t[i + 1], c = t[i + 2];
			Vector3 e1 = v[b] - v[a], e2 = v[c] - v[a];
			Vector2 s = uv[b] - uv[a], w = uv[c] - uv[a];
			float d = s.x * w.y - w.x * s.y;
			float r = d == 0f ? 0f : 1f / d;
			Vector3 sdir = (e1 * w.y - e2 * s.y) * r, tdir = (e2 * s.x - e1 * w.x) * r;
			tan1[a] += sdir; tan1[b] += sdir; tan1[c] += sdir;
			tan2[a] += tdir; tan2[b] += tdir; tan2[c] += tdir;
		}
		Vector4[] tangents = new Vector4[v.Length];
		// When normal and vertex counts differ, every tangent stays a zero vector.
		for (int i = 0; i < v.Length && n.Length == v.Length; i++)
		{
			Vector3 tg = (tan1[i] - n[i] * Vector3.Dot(n[i], tan1[i])).normalized;
			// The w sign records handedness: -1 when the bitangent opposes normal cross tangent.
			tangents[i] = new Vector4(tg.x, tg.y, tg.z, Vector3.Dot(Vector3.Cross(n[i], tan1[i]), tan2[i]) < 0f ? -1f : 1f);
		}
		_mesh.tangents = tangents;
	}
}
