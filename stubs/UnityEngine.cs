// Stand-in for Unity's engine, which no registry serves: only the members that the scripts call,
// drawing nothing. Host.Frame plays the player loop; WWW reads file:// URLs, and an asset bundle
// is a text file naming its assets, one a line.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public record struct Vector2(float x,float y)
	{
		public static Vector2 zero=new Vector2(0,0);
	}

	public record struct Vector3(float x,float y,float z)
	{
		public static Vector3 zero=new Vector3(0,0,0);
		public static Vector3 one=new Vector3(1,1,1);
		public static Vector3 operator*(Vector3 v,float f)
		{
			return new Vector3(v.x*f,v.y*f,v.z*f);
		}
	}

	public record struct Vector4(float x,float y,float z,float w);

	public enum RuntimePlatform{LinuxPlayer,WindowsEditor,WindowsWebPlayer}

	public enum ThreadPriority{High}

	public static class Screen
	{
		public static int width;
		public static int height;

		public static void SetResolution(int w,int h,bool fullscreen)
		{
			width=w;
			height=h;
		}
	}

	public static class Application
	{
		public static RuntimePlatform platform=RuntimePlatform.LinuxPlayer;
		public static string persistentDataPath=".";
		public static string streamingAssetsPath=".";
	}

	public class Object
	{
		public virtual string name{get;set;}

		public static implicit operator bool(Object o)
		{
			// Here this is false only for null, while in Unity it is also false for a destroyed
			// object.
			return o!=null;
		}
	}

	public class GameObject: Object
	{
		internal List<Component> components=new List<Component>();
		internal List<GameObject> children=new List<GameObject>();
		public Transform transform;

		public GameObject(string name="GameObject")
		{
			this.name=name;
			transform=AddComponent<Transform>();
		}

		public T AddComponent<T>() where T: Component,new()
		{
			T c=new T();
			c.gameObject=this;
			components.Add(c);
			if(c is MonoBehaviour b)
			{
				Host.starting.Add(b);
			}
			return c;
		}

		public void SendMessage(string method,object value)
		{
			// A message that no component takes is dropped silently here, while Unity by default
			// logs an error when nothing receives it.
			foreach(Component c in components.ToArray())
			{
				Host.Call(c,method,value);
			}
		}
	}

	public class Component: Object
	{
		public GameObject gameObject;
		public Transform transform{get{return gameObject.transform;}}
		public override string name{get{return gameObject.name;}set{gameObject.name=value;}}

		public T GetComponentInChildren<T>()
		{
			T[] found=GetComponentsInChildren<T>();
			return found.Length>0?found[0]:default(T);
		}

		public T[] GetComponentsInChildren<T>()
		{
			List<T> found=new List<T>();
			foreach(Component c in gameObject.components)
			{
				if(c is T t)
				{
					found.Add(t);
				}
			}
			foreach(GameObject child in gameObject.children)
			{
				found.AddRange(child.transform.GetComponentsInChildren<T>());
			}
			return found.ToArray();
		}
	}

	public class Transform: Component
	{
		private Transform _parent;
		public Vector3 localPosition;
		public Vector3 localScale=Vector3.one;

		public Transform parent
		{
			get{return _parent;}
			// Unlike Unity, this setter neither removes the object from its old parent's children
			// nor accepts null. It also leaves localPosition unchanged, where Unity keeps the
			// world position.
			set{_parent=value;value.gameObject.children.Add(gameObject);}
		}
	}

	public class MonoBehaviour: Component
	{
		public void StartCoroutine(IEnumerator routine)
		{
			StartCoroutine(routine,null);
		}

		// Only a coroutine started by its method's name can be stopped by that name.
		public void StartCoroutine(string method,object value)
		{
			StartCoroutine((IEnumerator)Host.Call(this,method,value),method);
		}

		void StartCoroutine(IEnumerator routine,string method)
		{
			Host.Routine r=new Host.Routine{owner=this,method=method,routine=routine};
			Host.routines.Add(r);
			Host.Step(r);
		}

		public void StopCoroutine(string method)
		{
			Host.routines.RemoveAll(r=>r.owner==this && r.method==method);
		}

		public void InvokeRepeating(string method,float time,float repeatRate)
		{
			Host.invokes.Add(new Host.Invoke{owner=this,method=method,next=Host.clock+time,rate=repeatRate});
		}

		public void CancelInvoke()
		{
			Host.invokes.RemoveAll(i=>i.owner==this);
		}
	}

	// The host's player loop, which the example and the tests drive in Unity's place.
	public static class Host
	{
		internal class Routine{public MonoBehaviour owner;public string method;public IEnumerator routine;}
		internal class Invoke{public MonoBehaviour owner;public string method;public float next;public float rate;}
		internal static float clock;
		internal static List<MonoBehaviour> starting=new List<MonoBehaviour>();
		internal static List<Routine> routines=new List<Routine>();
		internal static List<Invoke> invokes=new List<Invoke>();

		public static void Reset()
		{
			starting.Clear();
			routines.Clear();
			invokes.Clear();
		}

		// A download is done by the next frame, so every coroutine from earlier frames resumes.
		public static void Frame(float seconds)
		{
			clock+=seconds;
			Routine[] waiting=routines.ToArray();
			foreach(MonoBehaviour b in starting.ToArray())
			{
				starting.Remove(b);
				Call(b,"Start");
			}
			foreach(Invoke i in invokes.ToArray())
			{
				if(invokes.Contains(i) && i.next<=clock)
				{
					i.next=clock+i.rate;
					Call(i.owner,i.method);
				}
			}
			foreach(Routine r in waiting)
			{
				if(routines.Contains(r))
				{
					Step(r);
				}
			}
		}

		internal static void Step(Routine r)
		{
			try
			{
				if(r.routine.MoveNext())
				{
					return;
				}
			}catch(Exception e)
			{
				Console.Error.WriteLine(r.routine+": "+e.Message);
			}
			routines.Remove(r);
		}

		internal static object Call(object target,string method,params object[] args)
		{
			MethodInfo m=target.GetType().GetMethod(method,BindingFlags.Public|BindingFlags.NonPublic|BindingFlags.Instance);
			return m?.Invoke(target,args);
		}
	}

	public class WWW: IDisposable
	{
		public ThreadPriority threadPriority;
		public string error;
		public AssetBundle assetBundle;

		public WWW(string url)
		{
			try
			{
				if(!url.StartsWith("file://"))
				{
					throw new IOException("cannot reach "+url);
				}
				assetBundle=new AssetBundle(File.ReadAllLines(url.Substring(7)));
			}catch(Exception e)
			{
				error=e.Message;
			}
		}

		public void Dispose()
		{
		}
	}

	public class AssetBundle
	{
		private string[] assets;

		public AssetBundle(string[] assets)
		{
			this.assets=assets;
		}

		public Object Load(string name,Type type)
		{
			if(Array.IndexOf(assets,name)<0)
			{
				return null;
			}
			Object o=(Object)Activator.CreateInstance(type);
			o.name=name;
			return o;
		}

		public void Unload(bool unloadAllLoadedObjects)
		{
		}
	}
}
