/// <summary>
/// What is on a tile. Saved by number (TileStuffTileData_Save), so the values keep their order.
/// </summary>
public enum TileStatus
{
	empty,
	farm,
	furniture
}
