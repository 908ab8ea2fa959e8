using UnityEngine;
using System;

namespace ZenvoRix {
	public static class GUIDGenerator {
		// One generator shared by every call, so two calls in the same millisecond still draw
		// different numbers.
		private static readonly System.Random random = new System.Random();

		public static string GetUniqueID() 
		{
			var utcNow = new DateTime(1970, 1, 1, 8, 0, 0, DateTimeKind.Utc);
			double ticks = (DateTime.UtcNow - utcNow).TotalSeconds;
			
			string hashValue = "";
			// The ID is three hex fields joined by dashes: seconds since the base time, whole
			// Time.time seconds and a random number.
			hashValue = String.Format("{0:X}", Convert.ToInt32(ticks));
			hashValue = hashValue + "-" + String.Format("{0:X}", Convert.ToInt32(Time.time));
			hashValue = hashValue + "-" + String.Format("{0:X}", random.Next(int.MaxValue));
			
			return hashValue;
		}	
	}
}
