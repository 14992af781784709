/*
 * Downloads each named UI bundle in list order, storing the loaded font or atlas in a
 * MyUISettingsC static, and each finished step starts the next coroutine on the rest of the list.
 * Entries whose static is already set are skipped without a download.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


/// <summary>
/// Loads the shared sheets and fonts strictly one after another, always working on the head of toLoad.
/// </summary>
public class LoadResourceC :MonoBehaviour
{
	private List<string> toLoad=new List<string>(){"iconantlas3","font","number","iconantlas1","iconantlas2","iconantlas4"};

	void Start()
	{
		// Start does nothing when atlas4, the last entry in toLoad, is already set.
		if(MyUISettingsC.atlas4==null)
		{
			StartCoroutine(loadAtlas(toLoad[0]));
		}
	}

	IEnumerator loadAtlas(string name)
	{
		if(getObject(name)!=null)
		{
			toLoad.RemoveAt(0);
			if(toLoad.Count>0)
			{
				StartCoroutine(loadAtlas(toLoad[0]));
			}
			yield break;
		}

		string url=UrlManagerC.ModelPath(name,"uiatlas");

		if(UrlManagerC.serverRes)
		{
			// Server paths have their ? characters removed.
			url=UrlManagerC.ModuleAtlasPath(name,string.Empty,"uiatlas").Replace("?",string.Empty);
		}



		WWW download=new WWW(url);
		download.threadPriority= ThreadPriority.High;
		yield return download;

			
		if(download.error==null)
		{
			if(name=="font")
			{
				MyUISettingsC. font=download.assetBundle.Load ("MyDanicFont",typeof(UIFont)) as UIFont;
			}
			if(name=="number")
			{
				MyUISettingsC. number=download.assetBundle.Load ("number",typeof(UIAtlas)) as UIAtlas;
			}
			if(name=="iconantlas1")
			{
				MyUISettingsC. atlas=download.assetBundle.Load ("iconantlas1",typeof(UIAtlas)) as UIAtlas;
			}
			if(name=="iconantlas2")
			{
				MyUISettingsC. atlas2=download.assetBundle.Load ("iconantlas2",typeof(UIAtlas)) as UIAtlas;
			}
			if(name=="iconantlas3")
			{
				MyUISettingsC. atlas3=download.assetBundle.Load ("iconantlas3",typeof(UIAtlas)) as UIAtlas;
			}
			if(name=="iconantlas4")
			{
				MyUISettingsC. atlas4=download.assetBundle.Load ("iconantlas4",typeof(UIAtlas)) as UIAtlas;
			}
		

			download.assetBundle.Unload(false);
		}
		download.Dispose();
		// The head is removed on failure too, so a failed bundle is skipped rather than retried.
		toLoad.RemoveAt(0);
		if(toLoad.Count>0)
		{
			StartCoroutine(loadAtlas(toLoad[0]));
		}
	}


	/// <summary>
	/// Maps a toLoad name to its static slot; iconantlas1 maps to atlas, and unknown names give
	/// null, so they are always downloaded.
	/// </summary>
	Object getObject(string name)
	{
		switch(name)
		{
			
		case "font":
			return MyUISettingsC.font;
		case "number":
			return MyUISettingsC.number;
		case "iconantlas1":
			return MyUISettingsC.atlas;
		case "iconantlas2":
			return MyUISettingsC.atlas2;
		case "iconantlas3":
			return MyUISettingsC.atlas3;
		case "iconantlas4":
			return MyUISettingsC.atlas4;
		default:
			return null;
		}
	}
}
