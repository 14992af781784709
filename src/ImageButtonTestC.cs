/*
 * Swaps the target sprite's name between normal, hover and pressed names as hover and press events
 * arrive, defaulting target to a child UISprite.
 */
using UnityEngine;

public class ImageButtonTestC : MonoBehaviour
{
	public UISprite target;
	public string normalSprite;
	public string hoverSprite;
	public string pressedSprite;

	void Start ()
	{
		if (target == null) target = GetComponentInChildren<UISprite>();
	}

	void OnHover (bool isOver)
	{
		if (target != null)
			target.spriteName = isOver ? hoverSprite : normalSprite;
	}

	void OnPress (bool pressed)
	{
		if (target != null)
			target.spriteName = pressed ? pressedSprite : normalSprite;
	}
}
