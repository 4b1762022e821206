/*
 * Holds inspector-set spawn data: a linked object, an index and transforms read back by position.
 */
using UnityEngine;
using System.Collections.Generic;

public class CreatePointConfig : MonoBehaviour
{	
	public GameObject openDoor;//关联开的路障物体
	public int index;//物体创建位点
	public List<Transform> points;

	public bool enterActive = true;

	
	public int GetPointsCount()
	{
		return points.Count;
	}

	public Transform GetPointChild(int i)
	{
		return points [i];
	}
	
}
