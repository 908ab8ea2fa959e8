/*
 * Drag mode with no behaviour; every virtual keeps its empty default.
 */
using UnityEngine;

namespace ZenvoRix
{
    public class DPDragModeIdle : DPDragMode
    {
        public DPDragModeIdle(DPDrag dpDrag) : base(dpDrag)
        {

        }
    }
}
