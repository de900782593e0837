/*
 * Holds a map from int keys to int values in Splits.
 */
using System.Collections.Generic;

namespace state
{
	public class UserProfile
	{
		public Dictionary<int, int> Splits = new Dictionary<int, int>();
	}
}
