/*
 * Base component that carries only a property type; PrimaryProperty.Reset sets it to OBJECT.
 */
using UnityEngine;

public class Property : MonoBehaviour
{
	public PropertyType type;
}
