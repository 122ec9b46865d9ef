using System.Collections.Generic;

/// <summary>
/// The inner part of a server answer: its key/value pairs.
/// </summary>
public class respons
{
	public Dictionary<string,string> Response;
}
