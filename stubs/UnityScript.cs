// Stand-in for UnityScript's runtime library (UnityScript.Lang): its JavaScript-like Array and
// parseFloat, with only what the scripts call.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityScript.Lang
{
	public class Array
	{
		readonly List<object> items;

		public Array(params object[] items)
		{
			this.items = new List<object>(items);
		}

		public int length { get { return items.Count; } }

		public object this[int index] { get { return items[index]; } }

		public void push(object value)
		{
			items.Add(value);
		}

		public object pop()
		{
			object last = items[items.Count - 1];
			items.RemoveAt(items.Count - 1);
			return last;
		}

		public object shift()
		{
			object first = items[0];
			items.RemoveAt(0);
			return first;
		}

		public void unshift(object value)
		{
			items.Insert(0, value);
		}

		/// <summary>
		/// A new Array of this one's items, then a's, then b's.
		/// </summary>
		public Array concat(Array a, Array b)
		{
			return new Array(items.Concat(a.items).Concat(b.items).ToArray());
		}

		/// <summary>
		/// System arrays, such as Split's and Resources.LoadAll's, are taken as Arrays.
		/// </summary>
		public static implicit operator Array(System.Array array)
		{
			return new Array(array.Cast<object>().ToArray());
		}
	}

	public static class UnityBuiltins
	{
		public static float parseFloat(string value)
		{
			return float.Parse(value, CultureInfo.InvariantCulture);
		}
	}
}
