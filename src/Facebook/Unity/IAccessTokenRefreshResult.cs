namespace Facebook.Unity
{
	/// <summary>
	/// Extends IResult with a read-only AccessToken property.
	/// </summary>
	public interface IAccessTokenRefreshResult : IResult
	{
		AccessToken AccessToken { get; }
	}
}
