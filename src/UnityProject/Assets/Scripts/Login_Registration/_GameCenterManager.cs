// Game center manager: only the login flags are kept
public class _GameCenterManager
{
	public static bool bEditMode;
	public static bool bSnailRushUser;
}
