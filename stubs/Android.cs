// Stand-in for Android's Java bridge: no Java. An object records what is set on it, and an activity's
// startActivity prints the intent that it is given.
using System.Collections.Generic;

namespace UnityEngine {
	/// <summary>
	/// A Java object: its class and the calls made on it.
	/// </summary>
	public class AndroidJavaObject {
		protected readonly string className;
		//Each call made on it, with its arguments.
		readonly List<string> calls = new List<string>();

		public AndroidJavaObject(string className, params object[] args) {
			this.className = className;
			if (args.Length > 0)
				calls.Add(string.Join(", ", args));
		}

		/// <summary>
		/// Records the call; it answers this object, as Intent's setters do.
		/// </summary>
		public T Call<T>(string method, params object[] args) {
			Call(method, args);
			return (T)(object)this;
		}

		/// <summary>
		/// Records the call; startActivity prints the intent.
		/// </summary>
		public void Call(string method, params object[] args) {
			if (method == "startActivity")
				Debug.Log("Start activity " + args[0]);
			else
				calls.Add(method + "(" + string.Join(", ", args) + ")");
		}

		public override string ToString() => className + " {" + string.Join(", ", calls) + "}";
	}

	/// <summary>
	/// A Java class: its static fields and methods answer objects named after them.
	/// </summary>
	public class AndroidJavaClass : AndroidJavaObject {
		public AndroidJavaClass(string className) : base(className) {
		}

		/// <summary>
		/// A constant's name, or the object in a static field.
		/// </summary>
		public T GetStatic<T>(string field) {
			if (typeof(T) == typeof(string))
				return (T)(object)(className + "." + field);
			return (T)(object)new AndroidJavaObject(className + "." + field);
		}

		/// <summary>
		/// The object that a static method makes from its arguments.
		/// </summary>
		public T CallStatic<T>(string method, params object[] args) {
			return (T)(object)new AndroidJavaObject(className + "." + method, args);
		}
	}
}
