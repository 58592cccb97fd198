/// <summary>
/// Inherits everything from ScoreManager and declares no members of its own.
/// </summary>
public class FreeForAll_ScoreManager : ScoreManager {}
