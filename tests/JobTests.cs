/*
 * Each test starts from a reset host loop and cleared shared sheets and font, with the shipped,
 * downloaded and server locations pointed at folders in a fresh temporary directory and the screen
 * at 1704x960. Bundle files are plain text naming their assets, which the stub's WWW and
 * AssetBundle read. Frames advances the host clock 0.02 seconds per frame, so the loader, the
 * progress bar and the button are checked between frames as their coroutines resume. Parallel runs
 * are turned off because the host lists, the settings and the paths are all static and shared
 * across tests.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization=true)]

public class JobTests
{
	const string Shipped="/shipped/hhshResources/uiatlas";
	const string Downloaded="/downloaded/hhshResources/uiatlas";
	const string Server="/server/uiatlas";
	/// <summary>
	/// xUnit builds a new instance for each test, so every test gets its own empty temporary root.
	/// </summary>
	string root=Directory.CreateTempSubdirectory().FullName;

	public JobTests()
	{
		Host.Reset();
		MyUISettingsC.atlas=MyUISettingsC.atlas2=MyUISettingsC.atlas3=MyUISettingsC.atlas4=MyUISettingsC.number=null;
		MyUISettingsC.font=null;
		UrlManagerC.serverRes=false;
		UrlManagerC.serverUrl="file://"+root+"/server";
		Application.platform=RuntimePlatform.LinuxPlayer;
		Application.streamingAssetsPath=root+"/shipped";
		Application.persistentDataPath=root+"/downloaded";
		Screen.SetResolution(1704,960,false);
	}

	void Bundle(string folder,string name,string asset)
	{
		Directory.CreateDirectory(root+folder);
		File.WriteAllText(root+folder+"/"+UrlManagerC.getTypeByPlatForm(name),asset);
	}

	/// <summary>
	/// With named false each bundle file exists but is empty, so every Load from it gives null.
	/// With true it lists one asset, its own name, except the font bundle, which lists MyDanicFont.
	/// </summary>
	void Bundles(string folder,bool named)
	{
		foreach(string n in new[]{"iconantlas3","font","number","iconantlas1","iconantlas2","iconantlas4"})
		{
			Bundle(folder,n,!named?"":n=="font"?"MyDanicFont":n);
		}
	}

	static void Frames(int n)
	{
		for(int i=0;i<n;i++)
		{
			Host.Frame(0.02f);
		}
	}

	[Theory]
	[InlineData(Shipped,false)]
	[InlineData(Downloaded,false)]
	[InlineData(Server,true)]
	public void LoaderFillsTheSettingsOneAfterAnotherFromTheRightCopy(string folder,bool serverRes)
	{
		// Empty shipped copies are always present, so a named sheet can only come from the folder
		// under test. For Shipped, the second call overwrites them.
		Bundles(Shipped,false);
		Bundles(folder,true);
		UrlManagerC.serverRes=serverRes;
		new GameObject().AddComponent<LoadResourceC>();
		// After two frames only the first sheet is set and the font is still null, which shows the
		// loader fills the settings one after another rather than all at once.
		Frames(2);
		Assert.Equal("iconantlas3",MyUISettingsC.atlas3.name);
		Assert.Null(MyUISettingsC.font);
		Frames(5);
		Assert.Equal("MyDanicFont number iconantlas1 iconantlas2 iconantlas4",string.Join(" ",new Object[]{MyUISettingsC.font,
			MyUISettingsC.number,MyUISettingsC.atlas,MyUISettingsC.atlas2,MyUISettingsC.atlas4}.Select(o=>o.name)));
	}

	[Fact]
	public void LoaderSkipsWhatIsAlreadyLoadedOrFailsToLoad()
	{
		Bundles(Shipped,true);
		// With the font bundle gone its load fails, yet atlas4 is still set afterwards, so the
		// failure does not stop the loads that follow.
		File.Delete(root+Shipped+"/"+UrlManagerC.getTypeByPlatForm("font"));
		UIAtlas kept=MyUISettingsC.atlas3=new UIAtlas();
		new GameObject().AddComponent<LoadResourceC>();
		Frames(6);
		Assert.Same(kept,MyUISettingsC.atlas3);
		Assert.NotNull(MyUISettingsC.atlas4);

		MyUISettingsC.atlas3=null;
		new GameObject().AddComponent<LoadResourceC>();
		Frames(6);
		Assert.Null(MyUISettingsC.atlas3);
	}

	[Theory]
	[InlineData(Shipped,RuntimePlatform.LinuxPlayer)]
	[InlineData(Downloaded,RuntimePlatform.LinuxPlayer)]
	[InlineData(Server,RuntimePlatform.WindowsEditor)]
	public void BarIsBuiltToTheScreenOnceItsSheetCanBeLoaded(string folder,RuntimePlatform platform)
	{
		Application.platform=platform;
		LoadProgressBarC bar=new GameObject().AddComponent<LoadProgressBarC>();
		Frames(5);
		// No copy of the sheet exists in any location yet, so the bar still has no background
		// after five frames.
		Assert.Null(bar.bg);
		Bundle(folder,"iconantlas3","iconantlas3");
		Frames(3);
		Assert.Equal("iconantlas3",bar.bg.atlas.name);
		Assert.Equal(1035,bar.bg.width);
		Assert.Equal(67,bar.bg.height);
	}

	[Fact]
	public void BarShowsWhatItsCallerSets()
	{
		// Taller than the design's ratio: the bar fits the width, as at 1704x960.
		Screen.SetResolution(1704,1200,false);
		UIFont font=MyUISettingsC.font=new UIFont();
		MyUISettingsC.atlas3=new UIAtlas();
		LoadProgressBarC bar=new GameObject().AddComponent<LoadProgressBarC>();
		bar.setText("before");
		Frames(1);
		UILabel label=bar.GetComponentInChildren<UILabel>();
		Assert.Equal("before",label.text);
		Assert.Same(font,label.bitmapFont);
		bar.setText("after");
		Assert.Equal("after",label.text);

		bar.setValue(50);
		UIWidget[] widgets=bar.GetComponentsInChildren<UIWidget>();
		// A value of 50 against the 1035-wide background gives 517.5, and the foreground is 517
		// wide.
		Assert.Equal(517,widgets[1].width);
		Assert.Equal(new Vector3(517+25.5f,9,0),widgets[2].transform.localPosition);

		bar.setDepth(10);
		// Counting up from the base depth of 10, the widgets sit at offsets 0, 1, 2, 3, 5 and 6.
		// The panel takes 14, the gap between them.
		Assert.Equal("Background10 Foreground11 tipBg12 UILabel13 leftIcon15 rightIcon16",
			string.Join(" ",widgets.OrderBy(w=>w.depth).Select(w=>w.name+w.depth)));
		Assert.Equal(14,bar.GetComponentInChildren<UIPanel>().depth);
	}

	[Fact]
	public void DisposeStopsTheLoadAndALaterBarWaitsForAFreshOne()
	{
		LoadProgressBarC bar=new GameObject().AddComponent<LoadProgressBarC>();
		Frames(2);
		// The bar is disposed before its load completes, so atlas3 stays null even after the file
		// appears and more frames run.
		bar.dispose();
		Bundle(Shipped,"iconantlas3","iconantlas3");
		Frames(3);
		Assert.Null(MyUISettingsC.atlas3);

		LoadProgressBarC later=new GameObject().AddComponent<LoadProgressBarC>();
		Frames(3);
		Assert.NotNull(later.bg);
		// Disposing a bar whose sheet did load clears atlas3, so the next bar has to load a fresh
		// one.
		later.dispose();
		Assert.Null(MyUISettingsC.atlas3);
	}

	[Fact]
	public void ButtonSwapsTheSpriteOfItsTarget()
	{
		GameObject button=new GameObject();
		UISprite first=UICreateC.createUISprite(button,"normal",0,0,null,null);
		ImageButtonTestC image=button.AddComponent<ImageButtonTestC>();
		image.normalSprite="normal";
		image.hoverSprite="hover";
		image.pressedSprite="pressed";
		// One frame lets the host call Start on the button before any message is sent.
		Frames(1);
		button.SendMessage("OnHover",true);
		Assert.Equal("hover",first.spriteName);
		button.SendMessage("OnPress",true);
		Assert.Equal("pressed",first.spriteName);
		button.SendMessage("OnPress",false);
		Assert.Equal("normal",first.spriteName);

		GameObject other=new GameObject();
		UISprite below=UICreateC.createUISprite(other,"normal",0,0,null,null);
		ImageButtonTestC targeted=other.AddComponent<ImageButtonTestC>();
		// With target set, the hover sprite goes to first and this object's own sprite stays
		// normal.
		targeted.target=first;
		targeted.hoverSprite="hover";
		Frames(1);
		other.SendMessage("OnHover",true);
		Assert.Equal("hover",first.spriteName);
		Assert.Equal("normal",below.spriteName);

		// With no sprite and no sprite names set, both messages must complete without throwing for
		// the test to pass.
		GameObject empty=new GameObject();
		empty.AddComponent<ImageButtonTestC>();
		Frames(1);
		empty.SendMessage("OnHover",true);
		empty.SendMessage("OnPress",true);
	}
}
