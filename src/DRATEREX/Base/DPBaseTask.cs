using System.Collections;
using UnityEngine;

namespace DRATEREX.Base
{
    /// <summary>
    /// A coroutine run by the SDK on a hidden host object.
    /// </summary>
    public class DPBaseTask
    {
        private static TaskHost host;
        private Coroutine coroutine;

        public DPBaseTask(IEnumerator routine, bool autoStart)
        {
            if (autoStart)
            {
                coroutine = Host.StartCoroutine(routine);
            }
        }

        /// <summary>
        /// Ends the routine; a finished or stopped task is left as it is.
        /// </summary>
        public void Stop()
        {
            if (coroutine != null && host != null)
            {
                host.StopCoroutine(coroutine);
            }
            coroutine = null;
        }

        private static TaskHost Host
        {
            get
            {
                if (host == null)
                {
                    var hostObject = new GameObject(nameof(DPBaseTask));
                    Object.DontDestroyOnLoad(hostObject);
                    host = hostObject.AddComponent<TaskHost>();
                }
                return host;
            }
        }

        private class TaskHost : MonoBehaviour
        {
        }
    }
}
