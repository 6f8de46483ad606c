// Stand-in for NGUI, the UI library that draws the scenes' widgets. Nothing draws here: the
// components only hold their state.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public enum Pivot { Center, Right, Bottom }
	
	public Pivot pivot;
	
	public float alpha = 1f;
}

public class UISprite : UIWidget
{
}

public class UITexture : UIWidget
{
	public Texture mainTexture;
}

public class UILabel : UIWidget
{
	public string text;
}

public class UIRoot : MonoBehaviour
{
	public int manualHeight;
}

public class UIAnchor : MonoBehaviour
{
	public enum Side { Center, Right, Bottom }
	
	public Side side;
}

public static class NGUITools
{
	/// <summary>
	/// Sets the object and its children.
	/// </summary>
	public static void SetActive(GameObject go, bool state)
	{
		go.SetActiveRecursively(state);
	}
}
