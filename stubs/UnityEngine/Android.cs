// Stand-in for the Unity engine's Android bridge, which needs a device: a Java class name is routed to
// the C# class of the same full name (the device stand-ins in stubs/Android); members are called by
// name; an unknown class throws AndroidJavaException, as Unity does. Java-side callbacks call an
// AndroidJavaProxy's methods by name through Invoke.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public sealed class AndroidJavaException : Exception
	{
		public AndroidJavaException(string message) : base(message)
		{
		}
	}

	public class AndroidJavaObject : IDisposable
	{
		internal object mObject;
		internal Type mType;

		public AndroidJavaObject(string className, params object[] args)
		{
			mType = AndroidJNIHelper.FindClass(className);
			mObject = Invoke(() => Activator.CreateInstance(mType, Unwrap(args)));
		}

		internal AndroidJavaObject(object instance)
		{
			mObject = instance;
			mType = instance.GetType();
		}

		internal AndroidJavaObject(Type type)
		{
			mType = type;
		}

		public void Call(string methodName, params object[] args)
		{
			CallMethod(mObject, methodName, args);
		}

		public T Call<T>(string methodName, params object[] args)
		{
			return Convert<T>(CallMethod(mObject, methodName, args));
		}

		public void CallStatic(string methodName, params object[] args)
		{
			CallMethod(null, methodName, args);
		}

		public T Get<T>(string fieldName)
		{
			return Convert<T>(mType.GetField(fieldName).GetValue(mObject));
		}

		public T GetStatic<T>(string fieldName)
		{
			return Convert<T>(mType.GetField(fieldName, BindingFlags.Public | BindingFlags.Static).GetValue(null));
		}

		public IntPtr GetRawObject()
		{
			return AndroidJNIHelper.Handle(mObject);
		}

		/// <summary>
		/// Dispose does nothing in this stub; in Unity, Dispose releases the object's Java global
		/// reference.
		/// </summary>
		public void Dispose()
		{
		}

		object CallMethod(object target, string methodName, object[] args)
		{
			object[] values = Unwrap(args);
			foreach (MethodInfo method in mType.GetMethods())
			{
				// This stub takes the first method with the same name, static or instance kind and
				// argument count, and ignores argument types; Unity picks the Java method by a
				// signature built from the arguments' types.
				if (method.Name == methodName && method.IsStatic == (target == null) && method.GetParameters().Length == values.Length)
					return Invoke(() => method.Invoke(target, values));
			}
			throw new AndroidJavaException("java.lang.NoSuchMethodError: " + methodName);
		}

		static object Invoke(Func<object> call)
		{
			try
			{
				return call();
			}
			catch (TargetInvocationException e)
			{
				throw new AndroidJavaException(e.InnerException.GetType().Name + ": " + e.InnerException.Message);
			}
			catch (MissingMethodException e)
			{
				throw new AndroidJavaException("java.lang.NoSuchMethodError: " + e.Message);
			}
		}

		static object[] Unwrap(object[] args)
		{
			object[] values = new object[args == null ? 0 : args.Length];
			for (int i = 0; i < values.Length; i++)
				values[i] = args[i] is AndroidJavaObject ? ((AndroidJavaObject)args[i]).mObject : args[i];
			return values;
		}

		internal static T Convert<T>(object value)
		{
			if (typeof(T) == typeof(AndroidJavaObject))
				return value == null ? default(T) : (T)(object)new AndroidJavaObject(value);
			return (T)System.Convert.ChangeType(value, typeof(T));
		}
	}

	public sealed class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(AndroidJNIHelper.FindClass(className))
		{
		}
	}

	public class AndroidJavaProxy
	{
		/// <summary>
		/// This stub ignores the interface name; Unity uses it to name the Java interface that the
		/// proxy implements.
		/// </summary>
		public AndroidJavaProxy(string javaInterface)
		{
		}

		public virtual AndroidJavaObject Invoke(string methodName, object[] args)
		{
			MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			object result = method.Invoke(this, args);
			return result == null ? null : new AndroidJavaObject(result);
		}
	}

	public static class AndroidJNIHelper
	{
		static readonly Dictionary<string, Type> mClasses = new Dictionary<string, Type>();
		static readonly List<object> mHandles = new List<object>();
		const long HandleBase = 0x100000000L;

		internal static Type FindClass(string className)
		{
			Type type;
			if (!mClasses.TryGetValue(className, out type))
			{
				foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
				{
					type = assembly.GetType(className);
					if (type != null)
						break;
				}
				if (type == null)
					throw new AndroidJavaException("java.lang.ClassNotFoundException: " + className);
				mClasses[className] = type;
			}
			return type;
		}

		/// <summary>A raw reference: zero for null, else a handle above 32 bits, as on a 64-bit device.</summary>
		internal static IntPtr Handle(object value)
		{
			if (value == null)
				return IntPtr.Zero;
			mHandles.Add(value);
			return new IntPtr(HandleBase + mHandles.Count);
		}

		public static ArrayType ConvertFromJNIArray<ArrayType>(IntPtr array)
		{
			return array == IntPtr.Zero ? default(ArrayType) : (ArrayType)mHandles[(int)(array.ToInt64() - HandleBase) - 1];
		}
	}
}
