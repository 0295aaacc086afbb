/// <summary>
/// Declared static readonly rather than const, so other assemblies read the value at run time
/// instead of compiling it in.
/// </summary>
public static class CurrentBundleVersion
{
	/// <summary>
	/// 当前资源包版本。在AB设置变动后，iOS此处要变化
	/// </summary>
	public readonly static string version = "1.4.5";
}
