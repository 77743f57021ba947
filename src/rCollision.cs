/*
 * Reports whether the voxel block one unit below this object's position is solid, rounding that
 * point to the nearest world cell.
 */
using UnityEngine;

public class rCollision : MonoBehaviour {
	public bool isGrounded
	{
		get
		{

			float y = this.transform.position.y - 1;
			return isCollision (new Vector3 (this.transform.position.x, y, this.transform.position.z));
		}
	}
	private static bool isCollision(Vector3 pos)
	{
		WorldPos cell= new WorldPos(Mathf.RoundToInt (pos.x), Mathf.RoundToInt (pos.y), Mathf.RoundToInt (pos.z));
		return Block.IsSolid(World._world.GetBlock(cell.x, cell.y, cell.z));
	}
}
