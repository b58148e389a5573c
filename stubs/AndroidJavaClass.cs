/*
 * Stand-in for Unity's Android bridge: a Java class name is looked up as a C# class of the same full
 * name among the loaded assemblies (the Android-side stand-ins), and its public static methods are
 * called by name and argument count. Each forwarded call prints one "java:" line.
 */
using System;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class AndroidJavaObject : IDisposable {
		internal readonly object value;

		internal AndroidJavaObject(object value) {
			this.value = value;
		}

		public void Dispose() {
		}
	}

	public class AndroidJavaClass : AndroidJavaObject {
		readonly Type type;

		public AndroidJavaClass(string className) : base(null) {
			type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(className)).FirstOrDefault(t => t != null);
			if(type == null) {
				throw new Exception("java.lang.ClassNotFoundException: " + className);
			}
		}

		public void CallStatic(string method, params object[] args) {
			Call(method, args);
		}

		public T CallStatic<T>(string method, params object[] args) {
			return (T) Convert.ChangeType(Call(method, args), typeof(T));
		}

		public T GetStatic<T>(string field) {
			object value = type.GetField(field).GetValue(null);
			return (T) (typeof(T) == typeof(AndroidJavaObject) ? new AndroidJavaObject(value) : value);
		}

		object Call(string method, object[] args) {
			Console.WriteLine("java: " + type.Name + "." + method + "(" + string.Join(", ", args) + ")");
			MethodInfo m = type.GetMethods().FirstOrDefault(x => x.IsStatic && x.Name == method && x.GetParameters().Length == args.Length);
			if(m == null) {
				throw new Exception("java.lang.NoSuchMethodError: " + method);
			}
			return m.Invoke(null, args);
		}
	}

	public static class AndroidJNIHelper {
		public static bool debug;
	}
}
