/*
 * Wraps a respons object whose Response dictionary is created empty, so callers can add string
 * entries without a null check.
 */
using System.Collections.Generic;

public class FinalServerResponse
{
	respons _ServerResponse;

	public FinalServerResponse ()
	{
		_ServerResponse = new respons ();
		_ServerResponse.Response = new Dictionary<string, string> ();
		
	}
	
	
	public respons ServerResponse {
		get {
			return _ServerResponse;
		}
		set {
			_ServerResponse = value;
		}
	}
}
