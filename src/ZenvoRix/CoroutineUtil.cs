using System.Collections;
using UnityEngine;

namespace ZenvoRix {
   /**
    * Convenience methods for Unity Coroutines
    */
	public static class CoroutineUtil {
      /**
       * Wait for a number of seconds in realtime, i.e. unscaled by timescale, irrespective 
	   * of if the Time.timeScale is changed
       */		
		public static IEnumerator WaitForRealSeconds(float waitTime) {
			float startTime = Time.realtimeSinceStartup;
			float endTime = startTime + waitTime;
			// The realtime clock keeps running while Time.timeScale is 0, so this wait still ends
			// during a pause.
			while(Time.realtimeSinceStartup < endTime)
			{
				yield return null;
			}        
		}
	}
}
