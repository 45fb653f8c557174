// Stand-in for Unity's UnityScript runtime (Boo.Lang), not the runtime itself:
// the few helpers that scripts compiled from UnityScript call.
using System;
using System.Collections;

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static object Coerce(object value, Type toType)
		{
			if (value == null || toType.IsInstanceOfType(value)) return value;
			return Convert.ChangeType(value, toType);
		}

		public static string op_Addition(string lhs, string rhs) => lhs + rhs;

		public static string op_Addition(string lhs, object rhs) => lhs + rhs;

		public static bool op_Member(object value, IList list) => list != null && list.Contains(value);
	}
}

namespace UnityScript.Lang
{
	// UnityScript's dynamic array: a list of objects.
	public class Array : ArrayList
	{
		public Array() { }

		public new void Add(object value) => base.Add(value);
	}
}
