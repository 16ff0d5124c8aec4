/*
 * Serializable data describing a level's rotating circle: two layers of color indices with their
 * patterns and rotation offsets, cover parts, timed rotation lists, dots, obstacles and
 * decorations. Small helper classes hold the settings for the scale positioner and for cover
 * rotation. The constructors give lists and helper objects their starting values, so a new Circle
 * can be filled in without creating them first.
 */
using System.Collections.Generic;
using System;

[Serializable]
public class Circle 
{	
	public List<int> colorsLayer1;
	public float colorRottDiff;
	public List<int> colorsLayer2;
	public float colorRottDiff2;
	public Pattern pattern;
	public Pattern pattern2;

	public List<Cover> coverParts;
	public CoverRotation coverRotation;

	public List<float> seconds;
	public List<float> rotations;
	public List<int> dots;
	public Positioner positioner;
	public List<Obstacle> obstacles;
	public List<CircleImgDecor> circleImgDecors;
	public bool changeRotationOnThrow;
	public bool timeRotations;
	public bool matchStartDotsColor; // to connect with custom circle
	public enum Pattern {Standard, Lines3x6x, Lines4x8x, Lines5x10x, Lines6x12x}

	// Bonus cause: rotations can not be saved as resource, thus the min, max, step
	public float minRotation = 10f;
	public float maxRotation = 1000f;
	public float stepRotation = 1f;

	/// <summary>
	/// Defaults: no rotation change on throw, the Standard pattern for both layers, zero color
	/// rotation offsets and a non-rotating CoverRotation.
	/// </summary>
	public Circle()
	{
		seconds = new List<float>();
		rotations = new List<float>();
		dots = new List<int>();
		obstacles = new List<Obstacle>();
		coverParts = new List<Cover>();
		coverRotation = new CoverRotation(false);
		changeRotationOnThrow = false;
		pattern = Pattern.Standard;
		positioner = new Positioner();
		colorRottDiff = 0f;
		colorRottDiff2 = 0f;
		pattern2 = Pattern.Standard;
		colorsLayer1 = new List<int>();
		colorsLayer2 = new List<int>();
	}
}

[Serializable]
public class Cover
{
	public int degrees;

	public Cover()
	{

	}
}

[Serializable]
public class Positioner
{
	public bool enabled;
	public float speed;
	public float minScale;
	public float maxScale;

	/// <summary>
	/// Defaults to a scale between 0.75 and 1 at speed 0.1; enabled stays false until it is set.
	/// </summary>
	public Positioner()
	{
		minScale = 0.75f;
		maxScale = 1f;
		speed = 0.1f;
	}
}

[Serializable]
public class CoverRotation
{
	public bool bRotate;
	public List<float> speeds;
	public List<float> times;

	public CoverRotation(bool rotate)
	{
		bRotate = rotate;
		speeds = new List<float>();
		times = new List<float>();
	}
}
