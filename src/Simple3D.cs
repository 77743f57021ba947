/*
 * Builds a wireframe cube outline when the component starts and hands it to Vectrosity's
 * VectorManager, which attaches it to this game object. Start creates the point list, wraps it in
 * a VectorLine stored in line, switches on 3D drawing, then registers the object.
 */
using UnityEngine;
using Vectrosity;
using Boo.Lang.Runtime;

[System.Serializable]
public class Simple3D : MonoBehaviour
{
	public Material lineMaterial;
	/// <summary>
	/// Typed as object, so it must be coerced back to VectorLine wherever it is used, as Start
	/// does.
	/// </summary>
	public object line;

	public virtual void Start ()
	{
		// Consecutive pairs of the 24 points give the 12 edges of a cube; 0.51 rather than 0.5
		// puts the lines just outside a unit cube's faces.
		var linePoints = new Vector3[] 
        {
            new Vector3(-0.51f, -0.51f, 0.51f),
            new Vector3(0.51f, -0.51f, 0.51f),
            new Vector3(-0.51f, 0.51f, 0.51f),
            new Vector3(-0.51f, -0.51f, 0.51f),
            new Vector3(0.51f, -0.51f, 0.51f),
            new Vector3(0.51f, 0.51f, 0.51f),
            new Vector3(0.51f, 0.51f, 0.51f),
            new Vector3(-0.51f, 0.51f, 0.51f),
            new Vector3(-0.51f, 0.51f, -0.51f),
            new Vector3(-0.51f, 0.51f, 0.51f),
            new Vector3(0.51f, 0.51f, 0.51f),
            new Vector3(0.51f, 0.51f, -0.51f),
            new Vector3(0.51f, 0.51f, -0.51f),
            new Vector3(-0.51f, 0.51f, -0.51f),
            new Vector3(-0.51f, -0.51f, -0.51f),
            new Vector3(-0.51f, 0.51f, -0.51f),
            new Vector3(0.51f, 0.51f, -0.51f),
            new Vector3(0.51f, -0.51f, -0.51f),
            new Vector3(0.51f, -0.51f, -0.51f),
            new Vector3(-0.51f, -0.51f, -0.51f),
            new Vector3(-0.51f, -0.51f, 0.51f),
            new Vector3(-0.51f, -0.51f, -0.51f),
            new Vector3(0.51f, -0.51f, -0.51f),
            new Vector3(0.51f, -0.51f, 0.51f)
		};
		line = new VectorLine("Cube", linePoints, null, 1.0f);
		VectorManager.useDraw3D = true;
		VectorManager.ObjectSetup (gameObject, (VectorLine) RuntimeServices.Coerce(line, typeof(VectorLine)), Visibility.Dynamic, Brightness.None);
	}
	
	public virtual void Main ()
	{
	}
}
