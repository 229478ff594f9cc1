/*
 * Keeps, for each control collection, an extra list of controls linked to it without reparenting
 * them, so SkinHandler can reach them. The weak table lets a list go once its collection is
 * collected.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace DVR.Classes
{
    public static class ControlCollectionExtensions
    {
        private static readonly ConditionalWeakTable<Control.ControlCollection, List<Control>> _copies = new ConditionalWeakTable<Control.ControlCollection, List<Control>>();

        /// <summary>Lists the control with the collection without taking it from its parent.</summary>
        public static void Copy(this Control.ControlCollection controls, Control control)
        {
            _copies.GetOrCreateValue(controls).Add(control);
        }

        internal static IEnumerable<Control> Copies(this Control.ControlCollection controls)
        {
            // Creates an empty list on the first request.
            return _copies.GetOrCreateValue(controls);
        }
    }
}
