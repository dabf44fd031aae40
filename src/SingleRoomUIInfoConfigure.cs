/// <summary>
/// One room of the single match lobby. RoomType is the room type name on the server, a letter for
/// the game (E 8 ball, S snooker, N 9 ball), "Single" and the room id. UIBg names the room's
/// background texture and is also shown as the room's name; Des and RulesType are indexes into the
/// language table.
/// </summary>
public class SingleRoomUIInfoConfigure
{
	public string RoomType;

	public int Entryfee;

	public int Level;

	/// <summary>
	/// Whether a win can bring a chest.
	/// </summary>
	public bool Chest;

	public string UIBg;

	public int WillcupID;

	public int Des;

	public int RulesType;
}
