// Stand-in for UnityEngine.AndroidJavaObject (Unity's bridge to Java classes), written from its
// caller src/SocialManager.cs: the Java class name picks the stub class of the same full .NET name
// (e.g. jp.co.peltalin.panel.Twitter in AdsTwitter.cs), and Call invokes its method by name.
using System;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		readonly object target;

		public AndroidJavaObject(string className)
		{
			var type = AppDomain.CurrentDomain.GetAssemblies()
				.SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null).ToArray(); } })
				.FirstOrDefault(t => t.FullName == className);
			if (type == null) throw new Exception("java.lang.ClassNotFoundException: " + className);
			target = Activator.CreateInstance(type);
		}

		public T Call<T>(string methodName, params object[] args) { return (T)Invoke(methodName, args); }

		public void Call(string methodName, params object[] args) { Invoke(methodName, args); }

		object Invoke(string methodName, object[] args)
		{
			var method = target.GetType().GetMethods().FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == args.Length);
			if (method == null) throw new Exception("java.lang.NoSuchMethodError: " + methodName);
			return method.Invoke(target, args);
		}
	}
}
