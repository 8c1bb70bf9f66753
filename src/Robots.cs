/*
 * Records a robot's path as an ordered list of indices that can be undone one step at a time from
 * the end, with no effect when it is empty, plus two touch positions that start at -1 until set.
 */
using System.Collections.Generic;
using UnityEngine;

public class Robots
{
	private List<int> robotPath;

	private int touchPointPosition;

	private int lastTouchPosition;

	public Robots()
	{
		robotPath = new List<int>();
		touchPointPosition = -1;
		lastTouchPosition = -1;
	}

	public void SetRobotPath(int index)
	{
		robotPath.Add(index);
	}

	public List<int> GetRobotPath()
	{
		// The live list is returned, so changes a caller makes alter this path directly.
		return robotPath;
	}

	public void RemoveRobotPath()
	{
		if (robotPath.Count > 0)
		{
			robotPath.RemoveAt(robotPath.Count - 1);
		}
	}

	public void SetTouchPointPosition(int value)
	{
		touchPointPosition = value;
	}

	public int GetTouchPointPosition()
	{
		return touchPointPosition;
	}

	public void SetLastTouchPosition(int value)
	{
		lastTouchPosition = value;
	}

	public int GetLastTouchPosition()
	{
		return lastTouchPosition;
	}
}
