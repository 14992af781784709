/*
 * Builds a sliced-sprite progress bar from the shared atlas3, which it downloads itself, and sizes
 * the foreground to a percentage. Start launches the download and either builds at once or polls
 * createChildren until the atlas appears. setText and setValue work before the widgets exist: text
 * waits in pending and width in _value. setDepth layers the parts, and dispose stops the download
 * and clears the shared atlas.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using System.Collections.Generic;

public class LoadProgressBarC: MonoBehaviour
{
	private int _max=0;
	private float scale=0;


	public UISlicedSprite bg;
	protected UISlicedSprite fg;
	protected UISprite tipBg;
	private UISprite leftIcon;//进度条的左端图片
	private UISprite rightIcon;//进度条的右端图片
	protected UILabel label;

	private UIPanel maskpl;

	private int _depth=0;
	private int _value=0;

	private Dictionary<string,object> pending=new Dictionary<string,object>();


	void Start()
	{

		// Runs even when atlas3 is already set, so the shared atlas is downloaded again and
		// replaced.
		StartCoroutine("loadAtlas","iconantlas3");

		if(!pending.ContainsKey("label"))
		{
			pending["label"]=string.Empty;
		}
		if(MyUISettingsC.atlas3==null)
		{
			// Polls every 0.01 s; createChildren returns early until loadAtlas fills atlas3, then
			// cancels the polling.
			InvokeRepeating("createChildren",0.01f,0.01f);
		}else
		{
			createChildren();

		}
	}


	
	IEnumerator loadAtlas(string name)
	{

		string url=UrlManagerC.ResourcesRootPath(string.Empty)+"/uiatlas/"+UrlManagerC.getTypeByPlatForm(name);
		
		if(Application.platform==RuntimePlatform.WindowsWebPlayer || Application.platform==RuntimePlatform.WindowsEditor)
		{
			url=UrlManagerC.GetServerFilePath("/uiatlas/"+UrlManagerC.getTypeByPlatForm(name));
		}else if(!File.Exists(url))
		{
			url=UrlManagerC.GetInlayFilePath("hhshResources/uiatlas/"+UrlManagerC.getTypeByPlatForm(name));
		}else if(File.Exists(url))
		{
			url="file://"+url;
		}

		WWW download=new WWW(url);
		download.threadPriority= ThreadPriority.High;

		yield return download;

		if(download.error==null)
		{
			MyUISettingsC.atlas3=download.assetBundle.Load ("iconantlas3",typeof(UIAtlas)) as UIAtlas;
			download.assetBundle.Unload(false);
		}else
		{
			// On error the download restarts at once with no limit, until it succeeds or dispose
			// stops it.
			StartCoroutine("loadAtlas","iconantlas3");
		}
		download.Dispose();
	}


	protected void createChildren()
	{
		if(MyUISettingsC.atlas3==null)
		{
			return;
		}

		CancelInvoke();
		GameObject go=this.gameObject;
		// _max is taken from the unclamped scale, then scale is raised to at least 1, so a scale
		// of 0.5 gives a 345-wide bar with full 45-high parts.
		if(_max==0)
		{
			scale=MainWinUtilC.calWinScale(1136,640,true,Screen.width,Screen.height);
			_max=(int)(scale*690);
			if(scale<1)
			{
				scale=1;
			}
		}

		bg=NGUITools.AddWidget<UISlicedSprite>(go);
		bg.name="Background";
		bg.pivot= UIWidget.Pivot.Left;
		bg.atlas=MyUISettingsC.atlas3;
		bg.spriteName="progressBar_bg4";
		bg.transform.localPosition=Vector3.zero;
		bg.transform.localScale=Vector3.one;
		bg.SetDimensions(_max,(int)(45*scale));


		
		fg=NGUITools.AddWidget<UISlicedSprite>(go);
		fg.name="Foreground";
		fg.pivot= UIWidget.Pivot.Left;
		fg.atlas=MyUISettingsC.atlas3;
		fg.spriteName="progressBar_fg4";
		fg.transform.localPosition=Vector3.zero;
		fg.transform.localScale=Vector3.one;
		fg.SetDimensions(_value,(int)(45*scale-20));


		GameObject maskp=UICreateC.createGameObject(go, 0, 0, 0);
		maskpl=maskp.AddComponent<UIPanel>();
		maskpl.clipping=UIDrawCall.Clipping.SoftClip;
		// Center x _max/2+20 with width _max+50 shows x from -5 to 735 when _max is 690, keeping
		// the tip and right icon inside.
		maskpl.clipRange=new Vector4(_max/2+20,15,_max+50,200);
		maskpl.clipSoftness=new Vector2(2,2);
		maskpl.clipOffset=Vector2.zero;
		maskpl.anchorOffset=false;
		maskpl.widgetsAreStatic=false;

		tipBg=UICreateC.createUISprite(maskp,"progressBar_tip4",0,0,null,MyUISettingsC.atlas3);
		tipBg.name="tipBg";
		tipBg.pivot= UIWidget.Pivot.Right;
		tipBg.spriteName="progressBar_tip4";
		tipBg.transform.localPosition=new Vector3(_value+17*scale,6*scale,0);
		tipBg.transform.localScale=Vector3.one*scale;

		leftIcon=UICreateC.createUISprite(go,"progressBar_icon4",0,0,null,MyUISettingsC.atlas3);
		leftIcon.name="leftIcon";
		leftIcon.pivot= UIWidget.Pivot.Center;
		leftIcon.spriteName="progressBar_icon4";
		leftIcon.transform.localPosition=Vector3.zero;
		leftIcon.transform.localScale=Vector3.one*scale;

		rightIcon=UICreateC.createUISprite(maskp,"progressBar_icon4",0,0,null,MyUISettingsC.atlas3);
		rightIcon.name="rightIcon";
		rightIcon.pivot= UIWidget.Pivot.Center;
		rightIcon.spriteName="progressBar_icon4";
		rightIcon.transform.localPosition=new Vector3(_max,0,0);
		// Negative x scale mirrors the left icon's sprite for the right end.
		rightIcon.transform.localScale=new Vector3(-1,1,1)*scale;

		label=NGUITools.AddWidget<UILabel>(go);
		label.fontSize=25;
		label.bitmapFont= MyUISettingsC.font;
		label.pivot=UIWidget.Pivot.Center;
		label.text=pending["label"].ToString();
		label.transform.localScale=Vector3.one*scale;
		label.transform.localPosition=new Vector3(_max/2,0,-1f);
		label.width=400;
		label.SetDimensions(_max,40);

		setDepth(_depth);
	}


	public void setText(string value)
	{
		if(label!=null)
		{
			label.text=value;
		}else
		{
			pending["label"]=value;
		}
	}

	public void setLocation(float x,float y)
	{
		this.gameObject.transform.localPosition=new Vector3(x,y,0);
	}

	public void setDepth(int d)
	{
		_depth=d;
		if(bg!=null)
		{
			bg.depth=_depth;
		}
		if(fg!=null)
		{
			fg.depth=_depth+1;
		}
		if(tipBg!=null)
		{
			tipBg.depth=_depth+2;
		}
		if(label!=null)
		{
			label.depth=_depth+3;
		}
		if(maskpl!=null)
		{
			maskpl.depth=_depth+4;
		}
		if(leftIcon!=null)
		{
			leftIcon.depth=_depth+5;
		}
		if(rightIcon!=null)
		{
			rightIcon.depth=_depth+6;
		}
	}

	public void setValue(int value)
	{
		if(_max==0)		//兼容
		{
			scale=MainWinUtilC.calWinScale(1136,640,true,Screen.width,Screen.height);
			_max=(int)(scale*690);
			if(scale<1)
			{
				scale=1;
			}
		}
		// value is a percentage in integer math with no clamping: _max 690 and value 50 give 345;
		// values above 100 run past the background.
		_value=_max*value/100;
			// Until createChildren has run only _value changes; the foreground picks it up when
			// built.
			if(fg)
			{
				fg.SetDimensions(_value,(int)(45*scale-20));
				tipBg.transform.localPosition=new Vector3(_value+17*scale,6*scale,0);
			}
	}

	public void dispose()
	{
		StopCoroutine("loadAtlas");
		// Clearing the shared atlas makes later bars poll until a new download finishes.
		MyUISettingsC.atlas3=null;
	}
}
