// Stand-in for Unity's Android JNI wrappers. No device or JVM is here: a Java object is a plain
// object found again by its raw handle, a java.lang.String holds its text, a java.util.HashMap its
// entries, and CallStatic writes the native call to the console instead of making it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
	public struct jvalue
	{
		public IntPtr l;
	}

	public class AndroidJavaObject : IDisposable
	{
		static readonly List<object> handles = new List<object> { null };
		readonly string className;
		readonly object[] args;
		readonly Dictionary<string, string> entries = new Dictionary<string, string>();
		IntPtr raw;

		public AndroidJavaObject(string className, params object[] args)
		{
			this.className = className;
			this.args = args;
			raw = Handle(this);
		}

		internal static IntPtr Handle(object value)
		{
			handles.Add(value);
			return (IntPtr)(handles.Count - 1);
		}

		internal static object Find(IntPtr handle)
		{
			var value = handles[(int)handle];
			if (value == null)
				throw new InvalidOperationException("JNI: stale or null reference " + handle);
			return value;
		}

		public IntPtr GetRawObject()
		{
			return raw;
		}

		public IntPtr GetRawClass()
		{
			return Handle(className);
		}

		// A static field of this class: the stand-in object is named after it.
		public T GetStatic<T>(string fieldName) where T : AndroidJavaObject
		{
			return (T)new AndroidJavaObject(className + "." + fieldName);
		}

		public void CallStatic(string methodName, params object[] args)
		{
			Debug.Log("native " + className + "." + methodName + "(" + string.Join(", ", args.Select(Show)) + ")");
		}

		static string Show(object value)
		{
			if (value is string)
				return "\"" + value + "\"";
			if (value is double)
				return ((double)value).ToString("0.0##########", CultureInfo.InvariantCulture);
			return Convert.ToString(value, CultureInfo.InvariantCulture);
		}

		// HashMap.put, the one method that the scripts call through AndroidJNI; it returns the old value.
		internal IntPtr Call(string method, object[] args)
		{
			if (method != "java.util.HashMap.put" || className != "java.util.HashMap")
				throw new NotSupportedException(className + ": " + method);
			string key = args[0].ToString(), old;
			entries.TryGetValue(key, out old);
			entries[key] = args[1].ToString();
			return old == null ? IntPtr.Zero : Handle(old);
		}

		public override string ToString()
		{
			if (className == "java.lang.String")
				return (string)args[0];
			if (className == "java.util.HashMap")
				return "{" + string.Join(", ", entries.Select(pair => pair.Key + "=" + pair.Value)) + "}";
			return className;
		}

		public void Dispose()
		{
			if (raw != IntPtr.Zero)
				handles[(int)raw] = null;
			raw = IntPtr.Zero;
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className)
		{
		}
	}

	public static class AndroidJNIHelper
	{
		public static IntPtr GetMethodID(IntPtr javaClass, string methodName, string signature)
		{
			return AndroidJavaObject.Handle(AndroidJavaObject.Find(javaClass) + "." + methodName);
		}

		public static jvalue[] CreateJNIArgArray(object[] args)
		{
			return args.Select(arg => new jvalue { l = arg is AndroidJavaObject ? ((AndroidJavaObject)arg).GetRawObject() : AndroidJavaObject.Handle(arg) }).ToArray();
		}
	}

	public static class AndroidJNI
	{
		public static IntPtr CallObjectMethod(IntPtr obj, IntPtr methodID, jvalue[] args)
		{
			var method = (string)AndroidJavaObject.Find(methodID);
			return ((AndroidJavaObject)AndroidJavaObject.Find(obj)).Call(method, args.Select(arg => AndroidJavaObject.Find(arg.l)).ToArray());
		}
	}
}
