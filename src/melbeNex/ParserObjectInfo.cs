namespace melbeNex
{
	/// <summary>
	/// Parse state passed between ISerializer calls; nothing in the game uses its members.
	/// </summary>
	internal class ParserObjectInfo
	{
	}
}
