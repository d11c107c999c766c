/*
 * Checks that the extension BeginInvoke starts an easing delegate so that EndInvoke returns its
 * value, both alone and with a callback that must run within five seconds.
 */
using System;
using System.Threading;
using Xunit;

public class EasingTests
{
	[Fact]
	public void BeginInvokeGivesTheEasedValueWithAndWithoutCallback()
	{
		CompilerGenerated.EasingFunction linear = (start, end, value) => start + (end - start) * value;
		// Linear easing: 10 to 20 at 0.5 gives 10 + 10 × 0.5 = 15, and 0 to 8 at 0.25 gives 2.
		Assert.Equal(15f, linear.EndInvoke(CompilerGeneratedExtensions.BeginInvoke(linear, 10, 20, 0.5f)));
		var called = new ManualResetEvent(false);
		IAsyncResult result = CompilerGeneratedExtensions.BeginInvoke(linear, 0, 8, 0.25f, r => called.Set());
		Assert.Equal(2f, linear.EndInvoke(result));
		Assert.True(called.WaitOne(5000));
	}
}
