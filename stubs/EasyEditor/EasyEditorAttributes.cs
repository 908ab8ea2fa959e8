// Stand-in for the EasyEditor inspector attributes (namespace EasyEditor); not EasyEditor's code. Only the editor reads them.
using System;

namespace EasyEditor
{
    /// <summary>
    /// Shows a field only when the named method, or the named field compared with value, says so.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class VisibilityAttribute : Attribute
    {
        public VisibilityAttribute(string id)
        {
        }

        public VisibilityAttribute(string id, object value)
        {
        }
    }

    /// <summary>
    /// Draws a method as an inspector button.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class InspectorAttribute : Attribute
    {
    }
}
