namespace Facebook.Unity
{
	/// <summary>
	/// Platform enumeration with Unknown as zero, so an unset value reads as Unknown.
	/// </summary>
	internal enum FacebookUnityPlatform
	{
		Unknown = 0,
		Android = 1,
		IOS = 2,
		WebGL = 3,
		WebPlayer = 4,
	}
}
