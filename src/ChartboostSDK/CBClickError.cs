#if UNITY_EDITOR
using UnityEditor;
#endif

namespace ChartboostSDK
{
	/// <summary>
	/// Enumerate CBClickError desribing the type of error for when a video is clicked
	/// </summary>
	public enum CBClickError
	{
		/// <summary>
		/// URL is invalid
		/// </summary>
		UriInvalid,
		/// <summary>
		/// URL failed to open
		/// </summary>
		UriUnrecognized,
		/// <summary>
		/// CLick is falsely mimicking age gate
		/// </summary>
		AgeGateFailure,
		/// <summary>
		/// Internal error
		/// </summary>
		Internal,
	}
}
