/*
 * Runs delayed callbacks as coroutine tasks keyed by an incrementing integer id, so a caller can
 * cancel a pending wait by passing the id that WaitSeconds returned to Stop.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DRATEREX.Base;
using JetBrains.Annotations;
using UnityEngine;

namespace DRATEREX.IAP.Overlay.Unity
{
    [UsedImplicitly]
    public class Scheduler : IScheduler
    {
        private int _counter = int.MinValue;
        private readonly Dictionary<int, DPBaseTask> _tasks = new Dictionary<int, DPBaseTask>();

        public int WaitSeconds(float seconds, Action onTimeOver)
        {
            _counter++;

            // Wraps before the next increment could overflow, so the first id is int.MinValue + 1
            // and int.MaxValue is never handed out.
            if (_counter == int.MaxValue) _counter = int.MinValue; // prevent overflow

            _tasks.Add(_counter, new DPBaseTask(Wait(seconds, onTimeOver), true));
            return _counter;
        }

        private static IEnumerator Wait(float seconds, Action onTimeOver)
        {
            yield return new WaitForSeconds(seconds);
            onTimeOver.Invoke();
        }

        public void Stop(int id)
        {
            // Unknown or already stopped ids are ignored.
            if (!_tasks.ContainsKey(id)) return;
            _tasks[id].Stop();
            _tasks.Remove(id);
        }
    }
}
