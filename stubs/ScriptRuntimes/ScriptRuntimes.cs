// Stand-in for the runtime libraries of the engine's script languages (Boo.Lang and
// UnityScript.Lang): only the members that the game's scripts call.
using System;
using System.Collections;
using System.Globalization;

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static int NormalizeArrayIndex(Array array, int index)
		{
			return index < 0 ? index + array.Length : index;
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
