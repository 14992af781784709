// Stand-in for NGUI, which no registry serves: only the members that the scripts call. Widgets
// hold what they are given and draw nothing.
using UnityEngine;

public class UIWidget: MonoBehaviour
{
	public enum Pivot{Left,Center,Right}
	public Pivot pivot;
	public int depth;
	public int width;
	public int height;

	public void SetDimensions(int w,int h)
	{
		width=w;
		height=h;
	}
}

public class UISprite: UIWidget
{
	public UIAtlas atlas;
	public string spriteName;
}

public class UISlicedSprite: UISprite
{
}

public class UILabel: UIWidget
{
	public int fontSize;
	public UIFont bitmapFont;
	public string text;
}

public class UIPanel: MonoBehaviour
{
	public UIDrawCall.Clipping clipping;
	public Vector4 clipRange;
	public Vector2 clipSoftness;
	public Vector2 clipOffset;
	public bool anchorOffset;
	public bool widgetsAreStatic;
	public int depth;
}

public class UIDrawCall
{
	public enum Clipping{SoftClip}
}

public class UIAtlas: Object
{
}

public class UIFont: Object
{
}

public static class NGUITools
{
	public static T AddWidget<T>(GameObject parent) where T: UIWidget,new()
	{
		GameObject go=new GameObject(typeof(T).Name);
		go.transform.parent=parent.transform;
		return go.AddComponent<T>();
	}
}
