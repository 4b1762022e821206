/*
 * Inspector-set data pairing a cell number with a script id.
 */
using UnityEngine;

public class TriggerConfig : MonoBehaviour
{	
	public int id = 0;//格子编号
	public int scriptId = 0;
}
