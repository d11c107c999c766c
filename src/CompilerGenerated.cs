/// <summary>
/// Compiler-generated holder of the easing delegate type that CompilerGeneratedExtensions starts.
/// </summary>
public sealed class CompilerGenerated
{
	public delegate float EasingFunction(float start, float end, float value);
}
