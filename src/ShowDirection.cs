/// <summary>
/// Five-valued enum: four directions and STAY, numbered 0 to 4.
/// </summary>
public enum ShowDirection{
	UP,
	DOWN,
	LEFT,
	RIGHT,
	STAY
}
