// Stand-in for Unity's Android bridge (AndroidJavaObject, AndroidJavaClass, AndroidJavaProxy, AndroidJavaRunnable): reaches the C# stand-ins written under their Java names, by reflection.
using System;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// A runnable handed to Java (e.g. to runOnUiThread).
	/// </summary>
	public delegate void AndroidJavaRunnable();

	/// <summary>
	/// A Java object: here the C# stand-in it holds (none for a class).
	/// </summary>
	public class AndroidJavaObject
	{
		internal readonly Type m_type;
		internal readonly object m_object;

		public AndroidJavaObject(string className, params object[] args)
		{
			m_type = Bridge.FindClass(className);
			m_object = Bridge.Invoke(m_type, null, null, args);
		}

		internal AndroidJavaObject(Type type, object obj)
		{
			m_type = type;
			m_object = obj;
		}

		public void Call(string methodName, params object[] args) { Bridge.Invoke(m_type, m_object, methodName, args); }

		public T Call<T>(string methodName, params object[] args) { return Bridge.As<T>(Bridge.Invoke(m_type, m_object, methodName, args)); }

		public void CallStatic(string methodName, params object[] args) { Bridge.Invoke(m_type, null, methodName, args); }

		public T CallStatic<T>(string methodName, params object[] args) { return Bridge.As<T>(Bridge.Invoke(m_type, null, methodName, args)); }

		public T Get<T>(string fieldName) { return Bridge.As<T>(Bridge.Field(m_type, m_object, fieldName)); }

		public T GetStatic<T>(string fieldName) { return Bridge.As<T>(Bridge.Field(m_type, null, fieldName)); }
	}

	/// <summary>
	/// A Java class, for its static members.
	/// </summary>
	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(Bridge.FindClass(className), null)
		{
		}
	}

	/// <summary>
	/// A C# object implementing a Java interface: Java's calls on it arrive through Invoke.
	/// </summary>
	public class AndroidJavaProxy
	{
		public readonly string javaInterface;

		public AndroidJavaProxy(string javaInterface)
		{
			this.javaInterface = javaInterface;
		}

		/// <summary>
		/// Runs this object's method of that name; Java objects passed in arrive wrapped as AndroidJavaObject.
		/// </summary>
		public virtual AndroidJavaObject Invoke(string methodName, object[] args)
		{
			object[] wrapped = args.Select(Bridge.Wrap).ToArray();
			Debug.Log("AndroidJavaProxy " + javaInterface + "::" + methodName + "(" + string.Join(", ", args) + ")");
			return Bridge.Wrap(Bridge.Run(GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Where(m => m.Name == methodName), this, wrapped, methodName)) as AndroidJavaObject;
		}
	}

	/// <summary>
	/// The reflection core: Java names to C# types, calls with overloads picked by count and assignability.
	/// </summary>
	internal static class Bridge
	{
		/// <summary>
		/// "a.b.C$D" is the C# type a.b.C.D in this library.
		/// </summary>
		internal static Type FindClass(string className)
		{
			Type type = typeof(Bridge).Assembly.GetType(className.Replace('$', '+'));
			if (type == null)
				throw new Exception("java.lang.ClassNotFoundException: " + className);
			return type;
		}

		/// <summary>
		/// Calls a method (a constructor when methodName is null) with the Java objects among args unwrapped.
		/// </summary>
		internal static object Invoke(Type type, object obj, string methodName, object[] args)
		{
			args = args.Select(a => a is AndroidJavaObject j ? j.m_object : a).ToArray();
			string javaName = type.FullName.Replace('+', '$');
			Debug.Log((methodName == null ? "new " + javaName : javaName + "::" + methodName) + "(" + string.Join(", ", args) + ")");
			if (methodName == null)
				return Run(type.GetConstructors(), null, args, "<init>");
			BindingFlags flags = BindingFlags.Public | (obj == null ? BindingFlags.Static : BindingFlags.Instance);
			return Run(type.GetMethods(flags).Where(m => m.Name == methodName), obj, args, methodName);
		}

		internal static object Run(System.Collections.Generic.IEnumerable<MethodBase> methods, object obj, object[] args, string name)
		{
			MethodBase method = methods.FirstOrDefault(m => m.GetParameters().Length == args.Length
				&& m.GetParameters().Select((p, i) => args[i] == null ? !p.ParameterType.IsValueType : p.ParameterType.IsInstanceOfType(args[i])).All(fits => fits));
			if (method == null)
				throw new Exception("java.lang.NoSuchMethodError: " + name);
			if (method is ConstructorInfo ctor)
				return ctor.Invoke(BindingFlags.DoNotWrapExceptions, null, args, null);
			return method.Invoke(obj, BindingFlags.DoNotWrapExceptions, null, args, null);
		}

		internal static object Field(Type type, object obj, string fieldName)
		{
			FieldInfo field = type.GetField(fieldName, BindingFlags.Public | (obj == null ? BindingFlags.Static : BindingFlags.Instance));
			if (field == null)
				throw new Exception("java.lang.NoSuchFieldError: " + fieldName);
			Debug.Log(type.FullName.Replace('+', '$') + "::" + fieldName);
			return field.GetValue(obj);
		}

		/// <summary>
		/// A Java object as C# sees it: strings and primitives as they are, other objects wrapped.
		/// </summary>
		internal static object Wrap(object value)
		{
			if (value == null || value is string || value.GetType().IsPrimitive)
				return value;
			return new AndroidJavaObject(value.GetType(), value);
		}

		/// <summary>
		/// A result as T: wrapped when T is AndroidJavaObject (arrays element by element), else as it is.
		/// </summary>
		internal static T As<T>(object value)
		{
			if (value == null)
				return default(T);
			if (typeof(T) == typeof(AndroidJavaObject[]))
				return (T)(object)((Array)value).Cast<object>().Select(o => o == null ? null : new AndroidJavaObject(o.GetType(), o)).ToArray();
			if (typeof(T) == typeof(AndroidJavaObject))
				return (T)(object)new AndroidJavaObject(value.GetType(), value);
			return (T)value;
		}
	}
}
