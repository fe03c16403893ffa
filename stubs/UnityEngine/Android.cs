// Stand-in for the Unity engine's Java bridge on Android: AndroidJavaObject, AndroidJavaClass. There is no Java VM
// here (the platform is not Android): a class or a static object field is a plain handle by name; calling into Java fails.
using System;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		internal readonly string m_name;
		internal AndroidJavaObject(string name) { m_name = name; }

		/// <summary>A static field: an object field gives a handle by name; any other value would need Java.</summary>
		public T GetStatic<T>(string fieldName)
		{
			if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(m_name + "." + fieldName);
			throw NoJava(fieldName);
		}
		public void Call(string methodName, params object[] args) { throw NoJava(methodName); }
		public T Call<T>(string methodName, params object[] args) { throw NoJava(methodName); }
		/// <summary>A handle holds no Java reference here, so there is nothing to let go.</summary>
		public void Dispose() { }

		private Exception NoJava(string member)
		{
			return new NotSupportedException("No Java VM here (the platform is " + Application.platform + "): " + m_name + "." + member);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
