using UnityEngine;
using System.IO;

/// <summary>
/// Where the resource bundles are: downloaded under persistentDataPath, shipped under
/// streamingAssetsPath, or on the resource server.
/// </summary>
public class UrlManagerC
{
	public static bool serverRes=false;
	public static string serverUrl="http://localhost/hhshResources";

	public static string ResourcesRootPath(string path)
	{
		return Application.persistentDataPath+"/hhshResources"+path;
	}

	public static string getTypeByPlatForm(string name)
	{
		return name+"_"+Application.platform+".unity3d";
	}

	public static string GetServerFilePath(string path)
	{
		return serverUrl+path;
	}

	public static string GetInlayFilePath(string path)
	{
		return "file://"+Application.streamingAssetsPath+"/"+path;
	}

	/// <summary>
	/// The downloaded copy of folder/name when there is one, else the shipped copy.
	/// </summary>
	public static string ModelPath(string name,string folder)
	{
		string file="/"+folder+"/"+getTypeByPlatForm(name);
		string downloaded=ResourcesRootPath(file);
		if(File.Exists(downloaded))
		{
			return "file://"+downloaded;
		}
		return GetInlayFilePath("hhshResources"+file);
	}

	public static string ModuleAtlasPath(string name,string version,string folder)
	{
		return GetServerFilePath("/"+folder+"/"+getTypeByPlatForm(name))+"?"+version;
	}
}
