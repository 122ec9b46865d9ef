/*
 * Holds one news entry: id, gang id, an int sent flag, news text and title, a timestamp, gold,
 * cash, category and item id. Each property is a plain get/set over its field; the empty
 * constructor leaves numbers at zero, strings null and datetime at DateTime.MinValue.
 */
using UnityEngine;
using System;

public class LeaderBoardNewsBo
{
	public LeaderBoardNewsBo ()
	{
	
	}
	
	int _id;
	
	int _gangid;
	
	int _sent;
	
	string _news;
	
	DateTime _datetime;
	
	int _gold;
	
	double _cash;
	
	/// <summary>
	/// The category is held as a double, unlike the int ids around it.
	/// </summary>
	double _newscategory;

	string _newsTitle;

	int _itemid;
	
	public int id {
		get {
			return _id;
		}
		set {
			_id = value;
		}
	}
	
	public int gangid {
		get {
			return _gangid;
		}
		set {
			_gangid = value;
		}
	}
	
	public int sent {
		get {
			return _sent;
		}
		set {
			_sent = value;
		}
	}
	
	public string news {
		get {
			return _news;
		}
		set {
			_news = value;
		}
	}
	
	public DateTime datetime {
		get {
			return _datetime;
		}
		set {
			_datetime = value;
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
	
	public double cash {
		get {
			return _cash;
		}
		set {
			_cash = value;
		}
	}
	
	public double newscategory {
		get {
			return _newscategory;
		}
		set {
			_newscategory = value;
		}
	}

	public string newsTitle {
		get {
			return _newsTitle;
		}
		set {
			_newsTitle = value;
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
