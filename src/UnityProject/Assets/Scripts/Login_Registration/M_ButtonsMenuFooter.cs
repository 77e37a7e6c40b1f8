// Menu footer: its edit-profile flag
public class M_ButtonsMenuFooter
{
	/// <summary>
	/// Static, so the flag is shared across scenes. It starts false.
	/// </summary>
	public static bool isEdit;
}
