using UnityEngine;

public class UICreateC
{
	public static GameObject createGameObject(GameObject parent,float x,float y,float z)
	{
		GameObject go=new GameObject();
		go.transform.parent=parent.transform;
		go.transform.localPosition=new Vector3(x,y,z);
		return go;
	}

	/// <summary>
	/// A child sprite of parent at (x,y); name, when not null, names its object.
	/// </summary>
	public static UISprite createUISprite(GameObject parent,string spriteName,float x,float y,string name,UIAtlas atlas)
	{
		UISprite sprite=NGUITools.AddWidget<UISprite>(parent);
		if(name!=null)
		{
			sprite.name=name;
		}
		sprite.atlas=atlas;
		sprite.spriteName=spriteName;
		sprite.transform.localPosition=new Vector3(x,y,0);
		return sprite;
	}
}
