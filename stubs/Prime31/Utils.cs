// Stands in for Prime31's Utils: logObject, which logs an object, or each item of a list.
using System.Collections;
using System.Text;
using UnityEngine;

namespace Prime31
{
	public static class Utils
	{
		public static void logObject (object obj)
		{
			IEnumerable list = obj as IEnumerable;
			if (list == null || obj is string)
			{
				Debug.Log(obj == null ? "null" : obj.ToString());
				return;
			}

			StringBuilder text = new StringBuilder("[");
			bool first = true;
			foreach (object item in list)
			{
				if (!first)
					text.Append(", ");
				text.Append(item == null ? "null" : item.ToString());
				first = false;
			}
			text.Append("]");
			Debug.Log(text.ToString());
		}
	}
}
