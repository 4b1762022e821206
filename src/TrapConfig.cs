/*
 * Inspector-set trap data: a type id, path points, speed, a drop item with its delay, and three
 * described numeric parameters.
 */
using UnityEngine;

public class TrapConfig : MonoBehaviour
{	
	public int id = 2;//机关类型

	public Transform[] points;

	public float speed = 1f;

	public int dropId;//掉落物ID
	public float dropTime;//掉落物 多少时间后出现

	public string param1Desc = string.Empty;
	public string param2Desc = string.Empty;
	public string param3Desc = string.Empty;

	public float param1; //旋转时间~~
	public float param2;
	public float param3;


}
