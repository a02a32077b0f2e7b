/*
 * Publishes yWorks graph-editing commands for selection, label editing, grouping, group expansion
 * and navigation, and edge creation, duplication and reversal under names ending in Command, each
 * forwarding to a member of yWorks.Controls.Input.Commands.
 */
using yWorks.Controls;
using yWorks.Controls.Input;

namespace SelsaRen.Common.DependencyExplorer.Compatibility
{
    public static class GraphCommands
    {
        /// <summary>
        /// Getters read the yWorks command on every access; none of them stores state.
        /// </summary>
        public static ICommand SelectItemCommand => Commands.SelectItem;
        public static ICommand ToggleItemSelectionCommand => Commands.ToggleItemSelection;
        public static ICommand DeselectItemCommand => Commands.DeselectItem;
        public static ICommand EditLabelCommand => Commands.EditLabel;
        public static ICommand AddLabelCommand => Commands.AddLabel;
        public static ICommand GroupSelectionCommand => Commands.GroupSelection;
        public static ICommand AdjustGroupNodeSizeCommand => Commands.AdjustGroupNodeSize;
        public static ICommand UngroupSelectionCommand => Commands.UngroupSelection;
        public static ICommand DeselectAllCommand => Commands.DeselectAll;
        public static ICommand ExpandGroupCommand => Commands.ExpandGroup;
        public static ICommand CollapseGroupCommand => Commands.CollapseGroup;
        /// <summary>
        /// The name differs from its target: ToggleGroupStateCommand returns
        /// Commands.ToggleExpansionState, so search for the yWorks name when tracing its handlers.
        /// </summary>
        public static ICommand ToggleGroupStateCommand => Commands.ToggleExpansionState;
        public static ICommand EnterGroupCommand => Commands.EnterGroup;
        public static ICommand ExitGroupCommand => Commands.ExitGroup;

        public static ICommand BeginEdgeCreationCommand => Commands.BeginEdgeCreation;
        public static ICommand DuplicateCommand => Commands.Duplicate;
        public static ICommand ReverseEdgeCommand => Commands.ReverseEdge;
    }
}
