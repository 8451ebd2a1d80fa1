/*
 * Holds the fields of a game services demo built on NPDisabledFeatureDemo: a leaderboard time
 * scope and a score limit of 20 set in the Inspector, plus the current leaderboard and achievement
 * IDs taken from string lists.
 */
using UnityEngine;
using VoxelBusters.Utility;

namespace VoxelBusters.NativePlugins.Demo
{
	public class GameServicesDemo : NPDisabledFeatureDemo
	{
		#region Fields

		[SerializeField]
		[Header("Leaderboard Properties")]
		private eLeaderboardTimeScope   	m_timeScope;

		[SerializeField]
		private int                         m_maxScoreResults = 20;

		/// <summary>
		/// Starts at -1, outside any index of its list, and the list itself starts empty.
		/// </summary>
		private int                         m_curLeaderboardGIDIndex = -1;

		private string[]                    m_leaderboardGIDList = new string[0];

        private Leaderboard                 m_curLeaderboard;

        private string                      m_curLeaderboardGID;

        private int                         m_curAchievementGIDIndex = -1;

		private string[]                    m_achievementGIDList = new string[0];

		private string                      m_curAchievementGID;

        #endregion
	}
}
