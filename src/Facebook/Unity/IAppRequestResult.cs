using System.Collections.Generic;

namespace Facebook.Unity
{
	/// <summary>
	/// Extends IResult with a RequestID string and a To sequence of strings.
	/// </summary>
	public interface IAppRequestResult : IResult
	{
		string RequestID { get; }

		IEnumerable<string> To { get; }
	}
}
