/// <summary>
/// The chosen world, read by the game scene. Null when none is chosen.
/// </summary>
public static class WorldDetail
{
	public static string WorldName;
}
