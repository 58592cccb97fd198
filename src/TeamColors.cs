/// <summary>
/// Gives two team colors fixed values, Blue 1 and Red 2, so a default of 0 names neither.
/// </summary>
public enum TeamColors {Red=2,Blue=1};
