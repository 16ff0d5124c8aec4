/// <summary>
/// Build-wide constants.
/// </summary>
public static class Common
{
	/// <summary>
	/// Save format version; PlayerData.Upgrade knows versions up to this one.
	/// </summary>
	public const int BundleVersion = 20;
}
