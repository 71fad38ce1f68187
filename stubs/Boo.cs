// Stand-in for Boo's runtime (Boo.Lang.Runtime), the helpers that scripts compiled from UnityScript
// call for their conversions.
using System;
using System.Globalization;

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static object Coerce(object value, Type toType)
		{
			return toType == typeof(string) ? Convert.ToString(value, CultureInfo.InvariantCulture) : Convert.ChangeType(value, toType, CultureInfo.InvariantCulture);
		}
	}
}
