/// <summary>
/// Numbers the four pads from 1, so Four equals 4.
/// </summary>
public enum PadNumber { One = 1, Two, Three, Four }
