/// <summary>
/// Lists four stick directions plus None. Up is 0 and is the default, and None is 4.
/// </summary>
public enum StickDirections { Up, Down, Left, Right, None}
