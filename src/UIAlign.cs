/// <summary>
/// Names three alignment modes. Straight is 0, so an unset field falls back to it.
/// </summary>
public enum UIAlign {Straight, Randomized, Alternating};
