using UnityEngine;

/// <summary>
/// The shared UI sheets and font, filled by LoadResourceC and LoadProgressBarC.
/// </summary>
public class MyUISettingsC
{
	public static UIAtlas atlas;
	public static UIAtlas atlas2;
	public static UIAtlas atlas3;
	public static UIAtlas atlas4;
	public static UIAtlas number;
	public static UIFont font;
}
