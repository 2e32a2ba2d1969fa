namespace Facebook.Unity
{
	/// <summary>
	/// HTTP verbs with GET as zero, so an unset value means GET.
	/// </summary>
	public enum HttpMethod
	{
		GET = 0,
		POST = 1,
		DELETE = 2,
	}
}
