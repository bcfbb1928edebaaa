namespace MAZESPACE
{
	/// <summary>
	/// The kinds of block the skin paints; each value is the index of its colour in SkinColors.
	/// </summary>
	internal enum MazeBLOCK
	{
		FLOOR,
		WALL,
		DOOR_OPEN,
		DOOR_LOCK,
		TRIGGER,
		TRANSPORT,
		ENTRANCE,
		EXIT,
		EXPLORER
	}
}
