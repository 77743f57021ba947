// Stand-in for Boo.Lang, the runtime of Unity's Boo-derived scripts, which NuGet does not serve:
// only RuntimeServices.Coerce.
using System;

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		// The value as that type: kept when it already is one, converted otherwise.
		public static object Coerce(object value, Type toType)
		{
			return value == null || toType.IsInstanceOfType(value) ? value : Convert.ChangeType(value, toType);
		}
	}
}
