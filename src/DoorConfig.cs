/*
 * Inspector-set data holding one prefab name, empty by default.
 */
using UnityEngine;

public class DoorConfig : MonoBehaviour
{	
	public string prefabName = string.Empty;
}
