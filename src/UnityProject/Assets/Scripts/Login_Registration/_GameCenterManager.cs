// Game center manager: its login flags
public class _GameCenterManager
{
	/// <summary>
	/// Static and shared across scenes. It starts false.
	/// </summary>
	public static bool bEditMode;
	public static bool bSnailRushUser;
}
