using System;

#if UNITY_EDITOR
using UnityEditor;
#endif

namespace ChartboostSDK
{
	/// <summary>
	/// Enum CBStatusBarBehavior describes how to set the status bar. Set this up in the Chartboost prefab.
	/// </summary>
	public enum CBStatusBarBehavior
	{
		/// <summary>
		/// Ignore. Do not show or respect the status bar.
		/// </summary>
		Ignore,
		/// <summary>
		/// Respect the status bar region, but show the status bar buttons.
		/// </summary>
		RespectButtons,
		/// <summary>
		/// Respect the status bar region. Do not show the status bar buttons.
		/// </summary>
		Respect
	}
}
