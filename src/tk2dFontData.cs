/*
 * Serializable holders for per-character positions, UVs and spacing, plus a kerning amount between
 * two character codes.
 */
using UnityEngine;
using System;

[Serializable]
public class tk2dFontChar
{
	public Vector3 p0, p1;
	public Vector3 uv0, uv1;
	public bool flipped;
	public Vector2[] gradientUv;
	// spacing data
	public float advance;
	// channel
	public int channel;
}

[Serializable]
public class tk2dFontKerning
{
	public int c0, c1;
	public float amount;
}
