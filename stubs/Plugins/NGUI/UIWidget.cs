// Stand-in for NGUI: widgets (labels, 2D sprites) and input fields, holding what the scripts set and read.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
	public int width = 100, height = 100;

	public float alpha
	{
		get { return color.a; }
		set { color.a = value; }
	}
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UI2DSprite : UIWidget
{
	public Sprite sprite2D;

	// size the widget to the sprite's pixels
	public void MakePixelPerfect()
	{
		if (sprite2D == null) return;
		width = Mathf.RoundToInt(sprite2D.rect.width);
		height = Mathf.RoundToInt(sprite2D.rect.height);
	}
}

public class UIInput : MonoBehaviour
{
	public string value = "";
}

public class UIPopupList : MonoBehaviour
{
	public string value = "";
}

public class UIProgressBar : MonoBehaviour
{
}
