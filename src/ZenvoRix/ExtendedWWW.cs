using UnityEngine;

namespace ZenvoRix {
   /**
    * Provides a safety measure for UnityEngine.WWW which lets us time it out.
    */   
	internal class ExtendedWWW: ScriptableObject {
		public float  timeOut = 3.0f;
		public int maxRetries = 8;
		
		private WWW www;
		private float timeSpent;
		private string error;
		private int retries = 0;
		private string url;
		
		/** 
		 * construct an ExtendedWWW which downloads the resource pointed to by URL
		 * The resource will be constructed in a WWW instance and accessed via WWW.bytes
		 * The download may time out (in which case Error will be set and WWW.bytes will be null)
		 * The instance will check the download progress when method isDone() is called - usually 
		 * this is when a coroutine is polling the progress, so it should be polled as often as possible.
		 */
		public ExtendedWWW(string _url) {
			this.url = _url;
			this.www = new WWW(url);
		}

		public string Error {
			get {
				return this.error;
			}
		}
		
		public byte[] Bytes {
			get {
				return www.bytes;
			}
		}
		
		/**
		 * Polls the resource download for completion/progress
		 * Return true if download is complete, false if download is in progress
		 * There exists a maximum for the time that the download may run, after which this function will 
		 * always return true.
		 * The Error property will be set if the download timed out or an HTTP (or other protocol) error occurred.
		 */
		public bool isDone() {
			bool done = false;
			// The timeout only advances when isDone() is polled, by one frame's scaled deltaTime
			// per call.
			timeSpent += Time.deltaTime;
			if(www.isDone) {
				done = true;
				error = www.error;
			}	
			else if(timeSpent>timeOut) {
				// The stalled request is disposed before a new one starts, so at most one download
				// per instance is live.
				www.Dispose();
				// With the defaults, the first attempt plus 8 retries of 3 seconds each give about
				// 27 seconds before "Timed out".
				if(retries>=this.maxRetries) {
					error = "Timed out";
					done = true;
				}
				else {
					retries++;
					// Each retry gets a full timeOut of its own.
					timeSpent = 0.0f;
					www = new WWW(url);					
				}
			}
			return done;
		}
	}
}
