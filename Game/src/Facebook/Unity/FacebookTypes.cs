/*
 * Declares the shared callback delegates, the platform and request enums, and the result
 * interfaces of the Facebook Unity layer. Each result interface extends IResult, which carries the
 * error text, the cancelled flag, the raw response and the parsed dictionary, and adds only the
 * fields that belong to its own call.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
	/// <summary>
	/// The constraint lets one callback type serve every result interface, since each of them
	/// extends IResult.
	/// </summary>
	public delegate void FacebookDelegate<T>(T result) where T : IResult;

	public delegate void HideUnityDelegate(bool isUnityShown);

	public delegate void InitDelegate();

	public enum FacebookUnityPlatform
	{
		Unknown = 0,
		Android = 1,
		IOS = 2,
		WebGL = 3,
		WebPlayer = 4
	}

	public enum HttpMethod
	{
		GET = 0,
		POST = 1,
		DELETE = 2
	}

	public enum OGActionType
	{
		SEND = 0,
		ASKFOR = 1,
		TURN = 2
	}

	public enum ShareDialogMode
	{
		AUTOMATIC = 0,
		NATIVE = 1,
		WEB = 2,
		FEED = 3
	}

	public interface IResult
	{
		string Error { get; }

		IDictionary<string, object> ResultDictionary { get; }

		string RawResult { get; }

		bool Cancelled { get; }
	}

	/// <summary>
	/// Internal results also carry a callback id, which the public interface does not expose.
	/// </summary>
	internal interface IInternalResult : IResult
	{
		string CallbackId { get; }
	}

	public interface IAccessTokenRefreshResult : IResult
	{
		AccessToken AccessToken { get; }
	}

	public interface IAppLinkResult : IResult
	{
		string Url { get; }

		string TargetUrl { get; }

		string Ref { get; }

		IDictionary<string, object> Extras { get; }
	}

	public interface IAppRequestResult : IResult
	{
		string RequestID { get; }

		IEnumerable<string> To { get; }
	}

	public interface IGraphResult : IResult
	{
		IList<object> ResultList { get; }

		Texture2D Texture { get; }
	}

	public interface IGroupCreateResult : IResult
	{
		string GroupId { get; }
	}

	public interface ILoginResult : IResult
	{
		AccessToken AccessToken { get; }
	}

	public interface IShareResult : IResult
	{
		string PostId { get; }
	}
}
