using System;

#pragma warning disable 168
#pragma warning disable 219

/// <summary>
/// These overloads fill in null for the callback and state arguments of BeginInvoke on
/// CompilerGenerated.EasingFunction.
/// </summary>
public sealed class CompilerGeneratedExtensions
{
	public static IAsyncResult BeginInvoke(CompilerGenerated.EasingFunction self, float start, float end, float value)
	{
		return self.BeginInvoke(start, end, value, null, null);
	}

	public static IAsyncResult BeginInvoke(CompilerGenerated.EasingFunction self, float start, float end, float value, AsyncCallback callback)
	{
		return self.BeginInvoke(start, end, value, callback, null);
	}
}
