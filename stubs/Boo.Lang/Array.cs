// Stand-in for Unity's UnityScript runtime (Boo.Lang), not the runtime itself:
// the dynamic array that the scripts use.
using System.Collections;

namespace UnityScript.Lang
{
	// UnityScript's dynamic array: a list of objects.
	public class Array : ArrayList
	{
		public Array() { }

		public new void Add(object value) => base.Add(value);
	}
}
