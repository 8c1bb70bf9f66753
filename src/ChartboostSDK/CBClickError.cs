using System;

namespace ChartboostSDK
{
	/// <summary>
	/// Gives the reason a click on an ad failed.
	/// </summary>
	public enum CBClickError
	{
		//Uri provided was a null or malformed string
		UriInvalid,

		//Uri did not correspond to a recognized web or iOS Store URL
		UriUnrecognized,

		//User failed to confirm age gate in web
		AgeGateFailure,

		//Internal error occurred
		Internal

	}
}
