/*
 * AddConcurrent simply calls Add on the multiplexing mode, and FindItem returns the first item
 * FindItems yields at a location, or null when nothing matches.
 */
using System;
using System.Linq;
using yWorks.Controls.Input;
using yWorks.Geometry;
using yWorks.Graph;

namespace SelsaRen.Common.DependencyExplorer.Compatibility
{
    public static class InputCompat
    {
        public static void AddConcurrent(this MultiplexingInputMode mux, IInputMode mode)
        {
            mux.Add(mode);
        }

        public static IModelItem FindItem(this GraphEditorInputMode mode, PointD location, GraphItemTypes[] tests, Predicate<IModelItem> filter,
            IInputModeContext context)
        {
            return mode.FindItems(context, location, tests, filter).FirstOrDefault();
        }
    }
}
