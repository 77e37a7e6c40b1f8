// Menu footer: only its edit-profile flag is kept
public class M_ButtonsMenuFooter
{
	public static bool isEdit;
}
