/*
 * Carries call parameters in a string-keyed object dictionary created empty.
 */
using System.Collections.Generic;




public class request{
	public Dictionary<string,object> call_params;
	public request () {
		call_params = new Dictionary<string,object> ();
	}
}
