/*
 * Empty marker component that adds no data or behaviour of its own.
 */
using UnityEngine;

public class StartConfig : MonoBehaviour
{	
}
