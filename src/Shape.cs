/*
 * Two shape kinds, cube and sphere, with fixed serialized integer values.
 */
using System;

[Serializable]
public enum Shape
{
	Cube = 0,
	Sphere = 1
}
