using System.Linq;

#if UNITY_EDITOR
using UnityEditor;
#endif

namespace ChartboostSDK
{
	/// <summary>
	/// Common level types used in your game. Set by Cbridge when showing and image. Populated from posting a level event
	/// </summary>
	public enum CBLevelType
	{
		/// <summary>
		/// The highest level reached, effective for games that have a set number of levels to play through.
		/// </summary>
		HIGHEST_LEVEL_REACHED=1,
		
		/// <summary>
		/// Effective for games that have discrete segments such as jungle vs tundra.
		/// </summary>
		CURRENT_AREA,
		
		/// <summary>
		/// Typical for D&D style games where you gain power as you play.
		/// </summary>
		CHARACTER_LEVEL,
		
		/// <summary>
		/// Effective for games where there is a continuous story.
		/// </summary>
		OTHER_SEQUENTIAL,
		
		/// <summary>
		/// Effective for games that allow the player to choose next level.
		/// </summary>
		OTHER_NONSEQUENTIAL
	}
}
