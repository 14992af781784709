// Plays Unity's part: makes the scripts' objects, runs frames and sends the pointer's messages.
using System;
using UnityEngine;

Screen.SetResolution(1704,960,false);
// The shipped bundles are looked for under the program's folder. A copy under hhshResources in the
// working directory, which is the stub's persistentDataPath, wins when it exists.
Application.streamingAssetsPath=AppContext.BaseDirectory;

new GameObject("Loader").AddComponent<LoadResourceC>();
GameObject button=new GameObject("Button");
UICreateC.createUISprite(button,"btn_normal",0,0,"Icon",null);
ImageButtonTestC image=button.AddComponent<ImageButtonTestC>();
image.normalSprite="btn_normal";
image.hoverSprite="btn_hover";
image.pressedSprite="btn_pressed";
// Frames run until atlas4 is set, at most 100 of them (two seconds on the host clock), so a
// missing bundle ends the wait instead of hanging.
for(int i=0;i<100 && MyUISettingsC.atlas4==null;i++)
{
	Host.Frame(0.02f);
}

// Made once the sheets and font are loaded, so that its caption gets the font.
LoadProgressBarC bar=new GameObject("ProgressBar").AddComponent<LoadProgressBarC>();
bar.setText("Loading...");
// The bar's background appears only after some frames, so the same bounded wait comes before the
// set calls below.
for(int i=0;i<100 && bar.bg==null;i++)
{
	Host.Frame(0.02f);
}
bar.setValue(40);
bar.setDepth(10);
bar.setLocation(-517,-300);

Console.WriteLine("Progress bar at "+bar.transform.localPosition);
foreach(UIWidget w in bar.GetComponentsInChildren<UIWidget>())
{
	UISprite sprite=w as UISprite;
	UILabel label=w as UILabel;
	// Object's implicit bool makes sprite false when the widget is not a UISprite, and such a
	// widget is printed as a label.
	Console.WriteLine("  "+w.name+": "+(sprite?"sprite "+sprite.spriteName:"text \""+label.text+"\" font "+label.bitmapFont?.name)
		+", depth "+w.depth+", "+w.width+"x"+w.height+" at "+w.transform.localPosition);
}
Console.WriteLine("Sheets: "+MyUISettingsC.atlas3?.name+", "+MyUISettingsC.number?.name+", "+MyUISettingsC.atlas?.name
	+", "+MyUISettingsC.atlas2?.name+", "+MyUISettingsC.atlas4?.name+"; font: "+MyUISettingsC.font?.name);

Console.WriteLine("Button sprite: "+image.target.spriteName);
// Hover, press, release and unhover are sent in that order to every component on the button, and
// the sprite name is printed after each.
foreach((string method,bool value) in new[]{("OnHover",true),("OnPress",true),("OnPress",false),("OnHover",false)})
{
	button.SendMessage(method,value);
	Console.WriteLine("  after "+method+"("+value+"): "+image.target.spriteName);
}
