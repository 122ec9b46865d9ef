/*
 * Holds one leaderboard's data as callers set it: category, name, type, size limit, the user's
 * position, total user count, the gang list, remaining seconds for the daily, weekly and monthly
 * periods, top-percentage figures and three reward lists. The constructor creates the three reward
 * lists and a field initializer creates ListGang, so those start empty rather than null, while
 * ArrListOfGangBO starts null. Every property is a plain get/set pair with no checks or derived
 * values.
 */
using System;
using System.Collections;

using System.Collections.Generic;
public class LeaderBoard
{
	/// <summary>
	/// Creating the reward lists here lets callers Add to them at once; assigning through a
	/// property replaces the list outright.
	/// </summary>
	public LeaderBoard ()
	{	
		WeeklyRewardLeaderBoard = new  List<LeaderboarRewardBO> ();
		dilyRewardLeaderBoard = new  List<LeaderboarRewardBO> ();
		MonthlyRewardLeaderBoard = new  List<LeaderboarRewardBO> ();
	}
	
	int _leaderBoardCategory;
	string _name;
	int _count;
	
	int _limitSize;
	int _type;
	int _UserPosition;
	double _totalUserCount;
	/// <summary>
	/// Untyped ArrayList kept beside the typed ListGang; with no initializer it is null until a
	/// caller assigns it.
	/// </summary>
	ArrayList _arrListOfGangBO;
	/// <summary>
	/// Remaining time per period is stored as seconds in a double; nothing in this class counts it
	/// down.
	/// </summary>
	double _WeeklyRemainingSeconds;
	double _dailyRemainingSeconds;
	double _MonthlyRemainingSeconds;
	public int leaderBoardCategory {
		get {
			return _leaderBoardCategory;
		}
		set {
			_leaderBoardCategory = value;
		}
	}
	
	public string name {
		get {
			return _name;
		}
		set {
			_name = value;
		}
	}
	
	public int count {
		get {
			return _count;
		}
		set {
			_count = value;
		}
	}

	public int UserPosition {
		get {
			return _UserPosition;
		}
		set {
			_UserPosition = value;
		}
	}


	public double TotalUserCount {
		get {
			return _totalUserCount;
		}
		set {
			_totalUserCount = value;
		}
	}
	
	/// <summary>
	/// Initialized at declaration, so ListGang is empty rather than null unless a caller sets it to
	/// null.
	/// </summary>
	List <gangBO> _listGang = new List<gangBO> ();
	
	public List <gangBO> ListGang {
		get {
			return _listGang;
		}
		set {
			_listGang = value;
		}
	}
	
	
	public int LimitSize {
		get {
			return _limitSize;
		}
		set {
			_limitSize = value;
		}
	}
	
	public int Type {
		get {
			return _type;
		}
		set {
			_type = value;
		}
	}
	
	public ArrayList ArrListOfGangBO {
		get {
			return _arrListOfGangBO;
		}
		set {
			_arrListOfGangBO = value;
		}
	}
	public double WeeklyRemainingSeconds {
		get {
			return _WeeklyRemainingSeconds;
		}
		set {
			_WeeklyRemainingSeconds = value;
		}
	}
	public double dailyRemainingSeconds {
		get {
			return _dailyRemainingSeconds;
		}
		set {
			_dailyRemainingSeconds = value;
		}
	}
	public double MonthlyRemainingSeconds {
		get {
			return _MonthlyRemainingSeconds;
		}
		set {
			_MonthlyRemainingSeconds = value;
		}
	}
	
	List<LeaderboarRewardBO> _dilyRewardLeaderBoard;
	List<LeaderboarRewardBO> _WeeklyRewardLeaderBoard;
	List<LeaderboarRewardBO> _MonthlyRewardLeaderBoard;
	
	/// <summary>
	/// Top1Percent through Top50Percent are long values supplied by callers; this class does not
	/// compute them from TotalUserCount.
	/// </summary>
	long _Top1Percent;
	public long Top1Percent {
		get {
			return _Top1Percent;
		}
		set {
			_Top1Percent = value;
		}
	}
	long _Top5Percent;
	public long Top5Percent {
		get {
			return _Top5Percent;
		}
		set {
			_Top5Percent = value;
		}
	}
	long _Top20Percent;
	public long Top20Percent {
		get {
			return _Top20Percent;
		}
		set {
			_Top20Percent = value;
		}
	}
	
	long _Top50Percent;
	
	public long Top50Percent {
		get {
			return _Top50Percent;
		}
		set {
			_Top50Percent = value;
		}
	}
	
	public List<LeaderboarRewardBO> dilyRewardLeaderBoard {
		get {
			return _dilyRewardLeaderBoard;
		}
		set {
			_dilyRewardLeaderBoard = value;
		}
	}
	
	public List<LeaderboarRewardBO> WeeklyRewardLeaderBoard {
		get {
			return _WeeklyRewardLeaderBoard;
		}
		set {
			_WeeklyRewardLeaderBoard = value;
		}
	}
	
	public List<LeaderboarRewardBO> MonthlyRewardLeaderBoard {
		get {
			return _MonthlyRewardLeaderBoard;
		}
		set {
			_MonthlyRewardLeaderBoard = value;
		}
	}
	

}
