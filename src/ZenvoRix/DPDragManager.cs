/*
 * Runs a central per-frame loop for drag components. A single manager instance, created on first
 * access and kept across scene loads, calls DPUpdate on every registered component in Update and
 * DPFixedUpdate in FixedUpdate, in registration order.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ZenvoRix
{
    public class DPDragManager : MonoBehaviour
    {
        private static DPDragManager instance;
        private static bool initialized;
        /// <summary>
        /// A capacity of 16 is only a starting size; the lists grow past it as more components
        /// register.
        /// </summary>
        private List<DPDrag> listDPUpdate = new List<DPDrag>(maximumTouchesCount);
        private List<DPDrag> listDPFixedUpdate = new List<DPDrag>(maximumTouchesCount);
        private const int maximumTouchesCount = 16;

        public static DPDragManager Instance
        {
            get
            {
                // A destroyed manager compares equal to null, so a new one is created.
                if (instance == null)
                {
                    //Create GameObject
                    var go = new GameObject("DPDragManager");
                    DontDestroyOnLoad(go);
                    instance = go.AddComponent<DPDragManager>();
                    initialized = true;
                }
                return instance;
            }
        }

        private void Awake()
        {
            // A manager placed in a scene claims the slot if it awakes first; any later one
            // destroys its own GameObject.
            if (instance == null)
            {
                instance = this;
                initialized = true;
            }
            else
            {
                Destroy(gameObject);
            }
        }

        internal void RegisterDPUpdate(DPDrag dpDrag)
        {
            // There is no duplicate check: registering twice means two calls per frame, and Remove
            // takes out one entry at a time.
            listDPUpdate.Add(dpDrag);
        }

        internal void UnRegisterDPUpdate(DPDrag dpDrag)
        {
            listDPUpdate.Remove(dpDrag);
        }

        internal void RegisterDPFixedUpdate(DPDrag dpDrag)
        {
            listDPFixedUpdate.Add(dpDrag);
        }

        internal void UnRegisterDPFixedUpdate(DPDrag dpDrag)
        {
            listDPFixedUpdate.Remove(dpDrag);
        }

        private void Update()
        {
            // Count is re-read on each pass, so a component registered during the loop is updated
            // in the same frame.
            for (int i = 0; i < listDPUpdate.Count; i++)
            {
                listDPUpdate[i].DPUpdate();
            }
        }

        private void FixedUpdate()
        {
            for (int i = 0; i < listDPFixedUpdate.Count; i++)
            {
                listDPFixedUpdate[i].DPFixedUpdate();
            }
        }
    }
}
