// Stand-in for the runtime libraries of the engine's script languages (Boo.Lang and
// UnityScript.Lang): only the members that the game's scripts call.
using System;
using System.Collections;
using System.Globalization;

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static object Coerce(object value, Type toType)
		{
			if (value == null || toType.IsInstanceOfType(value))
				return value;
			return Convert.ChangeType(value, toType, CultureInfo.InvariantCulture);
		}

		public static int NormalizeArrayIndex(Array array, int index)
		{
			return index < 0 ? index + array.Length : index;
		}

		public static bool EqualityOperator(object lhs, object rhs)
		{
			return Equals(lhs, rhs);
		}

		public static object GetProperty(object target, string name)
		{
			return target.GetType().GetProperty(name).GetValue(target, null);
		}

		public static object SetProperty(object target, string name, object value)
		{
			var property = target.GetType().GetProperty(name);
			property.SetValue(target, Coerce(value, property.PropertyType), null);
			return value;
		}
	}
}

namespace UnityScript.Lang
{
	public static class UnityRuntimeServices
	{
		public static IEnumerator GetEnumerator(object obj)
		{
			return ((IEnumerable)obj).GetEnumerator();
		}

		// Writes a changed value-type element back into the array being iterated; the callers
		// iterate references, whose changes are already in place.
		public static void Update(IEnumerator enumerator, object newValue)
		{
		}
	}

	public static class UnityBuiltins
	{
		// Like the script language's parseFloat: NaN for what is not a number.
		public static float parseFloat(string value)
		{
			return float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out float result) ? result : float.NaN;
		}
	}
}
