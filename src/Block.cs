/// <summary>
/// A block in a cell of the world. An empty cell holds no block.
/// </summary>
public class Block
{
	/// <summary>
	/// Whether the block stops a fall; an empty cell does not.
	/// </summary>
	public static bool IsSolid(Block block)
	{
		return block != null;
	}
}
