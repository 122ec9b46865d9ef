/*
 * Holds a status string and an int-keyed info dictionary that the constructor creates empty.
 */
using UnityEngine;
using System.Collections.Generic;


public class ResponseStatus{
	
	string Status;
	
	 public Dictionary<int,string> info;
	
	public ResponseStatus(){
		info = new Dictionary<int, string>();		
	}
	
	public string status{
		set{ Status = value;}
		get{ return Status;}
	}
}
