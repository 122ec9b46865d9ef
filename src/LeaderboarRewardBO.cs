/// <summary>
/// Describes one leaderboard reward: its id, leaderboard type, category, the position it is given
/// for, a description, and the gold, cash and item id awarded. LeaderBoard keeps daily, weekly and
/// monthly lists of these; every member is an unchecked get/set pair.
/// </summary>
public class LeaderboarRewardBO
{
	int _id;
	
	int _leaderboardType;
	
	int _Category;
	
	int _gold;
	
	int _position;
	
	string _discription;
	
	double _cash;

	int _itemid;
	
	public int id {
		get {
			return _id;
		}
		set {
			_id = value;
		}
	}
	
	public int leaderboardType {
		get {
			return _leaderboardType;
		}
		set {
			_leaderboardType = value;
		}
	}
	
	public int Category {
		get {
			return _Category;
		}
		set {
			_Category = value;
		}
	}
	
	public int gold {
		get {
			return _gold;
		}
		set {
			_gold = value;
		}
	}
	
	public int position {
		get {
			return _position;
		}
		set {
			_position = value;
		}
	}
	
	public string discription {
		get {
			return _discription;
		}
		set {
			_discription = value;
		}
	}
	
	public double cash {
		get {
			return _cash;
		}
		set {
			_cash = value;
		}
	}

	public int itemid {
		get {
			return _itemid;
		}
		set {
			_itemid = value;
		}
	}
}
