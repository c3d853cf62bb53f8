// Stand-in for the runtime of scripts converted from UnityScript (UnityScript.Lang and
// Boo.Lang.Runtime), with only the members this project calls. No package serves them here.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityScript.Lang {

	public class Array : IEnumerable {
		readonly List<object> items = new List<object>();

		public int length {
			get { return items.Count; }
		}

		/// Setting past the end grows the array.
		public object this[int index] {
			get { return items[index]; }
			set {
				while (items.Count <= index)
					items.Add(null);
				items[index] = value;
			}
		}

		public int push(object value) {
			items.Add(value);
			return items.Count;
		}

		public void splice(int index, int count) {
			items.RemoveRange(index, count);
		}

		public IEnumerator GetEnumerator() {
			return items.GetEnumerator();
		}
	}

	public static class UnityRuntimeServices {
		public static IEnumerator GetEnumerator(object obj) {
			return ((IEnumerable) obj).GetEnumerator();
		}

		public static Type GetTypeOf(object obj) {
			return obj == null ? null : obj.GetType();
		}
	}
}

namespace Boo.Lang.Runtime {

	public static class RuntimeServices {
		public static bool EqualityOperator(object lhs, object rhs) {
			return Equals(lhs, rhs);
		}

		public static object Coerce(object value, Type toType) {
			return value == null || toType.IsInstanceOfType(value) ? value : Convert.ChangeType(value, toType);
		}
	}
}
