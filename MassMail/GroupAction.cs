namespace MassMail
{
	/// <summary>
	/// Declaration order gives underlying values DELETE = 0, MOVE = 1, NOTHING = 2.
	/// </summary>
	public enum GroupAction
	{
		DELETE,
		MOVE,
		NOTHING
	}
}
