using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The block world of the game scene, held by cell. Awake makes it World._world.
/// </summary>
public class World : MonoBehaviour {
	public static World _world;
	Dictionary<WorldPos, Block> blocks = new Dictionary<WorldPos, Block>();

	void Awake () {
		_world = this;
	}

	/// <summary>
	/// The block in that cell, or null for an empty cell.
	/// </summary>
	public Block GetBlock(int x, int y, int z)
	{
		Block block;
		blocks.TryGetValue(new WorldPos(x, y, z), out block);
		return block;
	}

	public void SetBlock(int x, int y, int z, Block block)
	{
		blocks[new WorldPos(x, y, z)] = block;
	}
}
