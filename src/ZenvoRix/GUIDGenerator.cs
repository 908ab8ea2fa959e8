using UnityEngine;
using System;

namespace ZenvoRix {
	public static class GUIDGenerator {
		// One generator shared by every call, so two calls in the same millisecond still draw
		// different numbers.
		private static readonly System.Random random = new System.Random();

		public static string GetUniqueID() 
		{
			var baseTime = new DateTime(1970, 1, 1, 8, 0, 0, DateTimeKind.Utc);
			double seconds = (DateTime.UtcNow - baseTime).TotalSeconds;
			
			string id = "";
			// The ID is three hex fields joined by dashes: seconds since the base time, whole
			// Time.time seconds and a random number.
			id = String.Format("{0:X}", Convert.ToInt32(seconds));
			id = id + "-" + String.Format("{0:X}", Convert.ToInt32(Time.time));
			id = id + "-" + String.Format("{0:X}", random.Next(int.MaxValue));
			
			return id;
		}	
	}
}
