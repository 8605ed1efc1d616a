// Stand-in for two types of Facebook's Unity SDK (IFacebookCallbackHandler, AccessToken): not the real SDK; only so the SDK files under Game/src/Facebook compile.
namespace Facebook.Unity
{
	public interface IFacebookCallbackHandler
	{
	}


	public class AccessToken
	{
	}
}
