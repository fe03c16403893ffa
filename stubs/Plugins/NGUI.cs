// Stand-in for the NGUI plug-in: plain widgets that hold what the code sets and reads.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public int depth { get; set; }
	public Color color { get; set; } = Color.white;
	public float alpha { get; set; } = 1f;
	public int width { get; set; }
	public int height { get; set; }
}

public class UILabel : UIWidget
{
	public string text { get; set; } = string.Empty;
}

public class UISprite : UIWidget
{
	public string spriteName { get; set; } = string.Empty;
}

public class UITexture : UIWidget
{
	public Texture mainTexture { get; set; }
	public void MakePixelPerfect() { if (mainTexture != null) { width = mainTexture.width; height = mainTexture.height; } }
}

public class UISlider : MonoBehaviour
{
	public float value { get; set; }
	public float sliderValue { get { return value; } set { this.value = value; } }
}

public class UICamera : MonoBehaviour
{
}

public class UIPanel : MonoBehaviour
{
	public float alpha { get; set; } = 1f;
	public int depth { get; set; }
}
