/*
 * Serializable level data kept in a Level ScriptableObject: pins for two players, throw dot color
 * lists, circle obstacles and a Circle, together with the level number and its labels.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
[Serializable]
public class Pin
{
    public enum Type
    {
        None,
        Finisher
    }
    
    public int color;
    public Type type;

    public Pin(int color, Type type)
    {
        this.color = color;
        this.type = type;
    }
}

[Serializable]
public class CircleImgDecor
{
	public string spriteName;
	public Vector2 position;
	public Color color = Color.white;
}

[Serializable]
public class Obstacle
{
	public float size;
	public float startPos;
	public float speed;
	public bool isRight;

	public Obstacle(float startX, float size, float speed, bool isRight)
	{
		this.size = size;
		this.speed = speed;
		this.isRight = isRight;
		startPos = startX;
	}
}

[Serializable]
public class CircleObstacle
{
	public int size;
	public float startAngle;
	public List<float> speeds;
	public List<float> times;

	/// <summary>
	/// Starts with one speed/time pair, speed 100 for time 1, so a new obstacle's lists are not
	/// empty.
	/// </summary>
	public CircleObstacle(float startAngle, int size)
	{
		this.size = size;
		speeds = new List<float>();
		times = new List<float>();
		this.startAngle = startAngle;
		speeds.Add(100f);
		times.Add(1f);
	}
}

public class Level : ScriptableObject
{
    [SerializeField]
    public int number;

	public string lvlNameKey;
    public string label;
    public Circle circle;

    public List<Pin> pinsP1;
    public List<Pin> pinsP2;
	public List<int> throwDotColors;
	public List<int> throwDotColorsP2;

	public List<CircleObstacle> circleObstacles;

    /// <summary>
    /// Sets the number and replaces the circle and every list with fresh empty ones, which discards
    /// earlier content. lvlNameKey and label are left unchanged.
    /// </summary>
    public void Init(int number)
    {

        this.number = number;
        circle = new Circle();
        circleObstacles = new List<CircleObstacle>();
		throwDotColors = new List<int>();
		throwDotColorsP2 = new List<int>();
		pinsP1 = new List<Pin>();
        pinsP2 = new List<Pin>();
    }
}
