/*
 * Declares the data shapes and static calls for achievements, leaderboards, users and
 * notifications, yet none of the calls does any work: void methods have empty bodies, and getters
 * return new empty lists or newly built records flagged as not loaded. Callers can invoke any
 * method at any time, without Init first, and should check m_isSuccessfullyLoaded or the list
 * count before using a result.
 */
using UnityEngine;
using System.Collections.Generic;

public class OpenFeintController : MonoBehaviour {
	//OpenFeint specific variables
	public static string m_appName = "Dead on Arrival";
	public static string m_productKey =  "YOUR_PRODUCT_KEY";
	public static string m_productSecret = "YOUR_PRODUCT_SECRET";
	public static string m_clientApplicationId = "YOUR_CLIENT_APPLICATION_ID";
	/// <summary>
	/// Defaults to Sensor, which has the value 4 in AndroidOrientation.
	/// </summary>
	public static AndroidOrientation m_orientation = AndroidOrientation.Sensor;
	
	/// <summary>
	/// Describes one achievement; a value from GetAchievement has m_id -1, and every other field
	/// keeps its default, such as 0 percent and not unlocked.
	/// </summary>
	public struct Achievement
    {
        public long    		m_id;
        public string  		m_title;
        public string  		m_description;
        public float   		m_percentComplete;
        public bool    		m_isUnlocked;
        public bool    		m_isSecret;
        public int     		m_feintPoints;
        public int     		m_position;
        public bool    		m_isSuccessfullyLoaded;
    };
 
    // ------------------------------------------------------------------------------------------------
    public enum AndroidOrientation
    {
        /// <summary>
        /// Unspecified is pinned to -1, so the members after it count up from 0: Landscape is 0,
        /// Sensor is 4 and FullSensor is 10.
        /// </summary>
        Unspecified = -1,
        Landscape,
        Portrait,
        User,
        Behind,
        Sensor,
        NoSensor,
        SensorLandscape,
        SensorPortait,
        ReverseLandscape,
        ReversePortait,
        FullSensor,
    };
 
    // ------------------------------------------------------------------------------------------------
    public struct Score
    {
        public string	m_displayText;
        public double 	m_latitude;
        public int    	m_leaderboardId;
        public double 	m_longitude;
        public int    	m_rank;
        public long   	m_score;
        public string 	m_userName;
        public bool   	m_isSuccessfullyLoaded;
    };
 
    // ------------------------------------------------------------------------------------------------
    public struct User
    {
        public string 	m_id;
        public bool   	m_followedByLocalUser;
        public bool   	m_followsLocalUser;
        public int    	m_gamerScore;
        public string 	m_lastPlayedGameId;
        public string 	m_lastPlayedGameName;
        public double 	m_latitude;
        public double 	m_longitude;
        public string 	m_name;
        public bool   	m_online;
        public string 	m_profilePictureSource;
        public string 	m_profilePictureUrl;
        public bool   	m_usesFacebookProfilePicture;
        public bool   	m_isSuccessfullyLoaded;
    };
	
	void Awake () {
	}
	
	public static void Init () {
	}
	
	public static void ShowNotification ( string message ) {
	}
	
	public static void ViewDashboard () {
	}
	
	public static void ViewLeaderboard ( int id ) {
	}
	
	public static void ViewLeaderboards () {
	}
	
	public static void ViewAchievements () {
	}
 
	/// <summary>
	/// Builds a new User with m_id "-1" and m_isSuccessfullyLoaded false; its other strings are
	/// null and its numbers 0.
	/// </summary>
	public static User GetCurrentUser () {
		User user;			
		user = new User();
		user.m_id = "-1";
        user.m_isSuccessfullyLoaded = false;
        return user;
	}
	
	/// <summary>
	/// Returns a new empty list on each call, so a caller that adds to it does not change later
	/// results.
	/// </summary>
	public static List<User> GetCurrentUserFriends () {
		List<User> users = new List<User>();
		return users;
	}
	
	public static Achievement GetAchievement ( int id ) {
		Achievement achievement;			
		achievement = new Achievement();
		achievement.m_id = -1;
		achievement.m_isSuccessfullyLoaded = false;
		return achievement;
	}
	
	public static List<Achievement> GetAllGameAchievements () {
		List<Achievement> achievements = new List<Achievement>();
		return achievements;
	}
	
	/// <summary>
	/// Ignores its arguments; IncreaseAchievementPercentage, UnlockAchievement and both ReportScore
	/// overloads do the same.
	/// </summary>
	public static void UpdateAchievement ( int id, float percentage, bool showNotification ) {
	}
	
	public static void IncreaseAchievementPercentage ( int id, float percentIncrease, bool showNotification ) {
	}
	
	public static void UnlockAchievement ( int id ) {
	}
	
	public static void ReportScore ( int leaderboard, long score ) {
	
	}
	
	public static void ReportScore ( int leaderBoardId, long highscore, string displayText, bool silent) {
	}
	
	/// <summary>
	/// Shared by GetLeaderboardScores, which passes onlyFriends false, and GetFriendsScores, which
	/// passes true; both values give the same new empty list.
	/// </summary>
	private static List<Score> RetrieveScores ( int leaderboard, bool onlyFriends ) {
		List<Score> userScores = new List<Score>();
		return userScores;
	}
	
	public static List<Score> GetLeaderboardScores ( int leaderboard ) {
		return RetrieveScores(leaderboard, false);
	}
	
	public static List<Score> GetFriendsScores ( int leaderboard ) {
		return RetrieveScores(leaderboard, true);
	}
	
	/// <summary>
	/// Returns a Score whose m_rank and m_score are 0 and whose m_isSuccessfullyLoaded is false, so
	/// only that flag tells this 0 apart from a real zero score.
	/// </summary>
	public static Score GetUserScore ( int leaderboard ) {
		Score userScore;
		userScore = new Score();
		userScore.m_isSuccessfullyLoaded = false;
		return userScore;
	}
}
