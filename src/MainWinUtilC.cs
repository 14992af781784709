using System;

public class MainWinUtilC
{
	/// <summary>
	/// Scale from the design size to the screen: with fit the design fits inside the screen,
	/// else it covers it.
	/// </summary>
	public static float calWinScale(float designWidth,float designHeight,bool fit,float width,float height)
	{
		float sx=width/designWidth;
		float sy=height/designHeight;
		return fit?Math.Min(sx,sy):Math.Max(sx,sy);
	}
}
