/*
 * Compares two saved execution plans side by side. Initialize loads each plan file through its own
 * SqlDocumentViewModel and keeps that model's selected history view; it must succeed before the
 * node methods run, because they read the selected statement's plan nodes from both.
 * HighlightNodes pairs top and bottom nodes once, then toggles similar or different highlighting
 * on all numbered nodes. SelectNode uses those pairs so that selecting a highlighted node also
 * selects its partner, clearing panes through the two events. ComparePropertiesList marks
 * properties whose values differ or that are missing on the other side, checking each list against
 * the other.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SelsaRen.QueryExecutionPlan.ExecutionPlanModel;
using DevExpress.Utils.Extensions;

namespace SelsaRen.QueryExecutionPlan.ViewModel
{
	public class PlanComparisonViewModel : DocumentViewModel
	{
		#region Properties & Fields

		/// <summary>
		/// Set after the first pairing pass so later calls reuse the SimilarNode links instead of
		/// pairing again.
		/// </summary>
		bool m_nodesCompared;

		public bool HighlightSimilar { get; set; }

		public bool HighlightDifferent { get; set; }

		public static string PlanSavedForComparison { get; set; }

		public HistoryViewModel TopHistoryViewModel { get; private set; }

		public HistoryViewModel BottomHistoryViewModel { get; private set; }

		readonly string m_topPlan;

		readonly string m_bottomPlan;
		#endregion Properties & Fields

		#region Events

		public event EventHandler ClearTopNodesSelection;

		public event EventHandler ClearBottomNodesSelection;

		#endregion Events

		#region C'Tor(s)
		public PlanComparisonViewModel(string topPlan, string bottomPlan)
		{
			Title = "Plan comparison";
			PaneHeader = "Plan comparison";
			m_topPlan = topPlan;
			m_bottomPlan = bottomPlan;
			IsVisible = true;
		}
		#endregion

		#region Methods
		/// <summary>
		/// Returns false as soon as either file fails to open; if the top one fails, the bottom
		/// view is never loaded.
		/// </summary>
		public bool Initialize()
		{
			var model = new SqlDocumentViewModel();
			if (model.OpenSqlPlanFile(m_topPlan))
				TopHistoryViewModel = model.SelectedHistoryViewModel;
			else
				return false;
			
			model = new SqlDocumentViewModel();
			if (model.OpenSqlPlanFile(m_bottomPlan))
				BottomHistoryViewModel = model.SelectedHistoryViewModel;
			else
				return false;
			
			return true;
		}

		public void HighlightNodes(bool similar)
		{
			// Nodes without a NodeId are left out; these ordered queries are lazy, so each later
			// enumeration runs the filter and sort again.
			var topNodes = TopHistoryViewModel.SelectedStatment.QueryPlanUserControlVM.ExecutionPlan.Nodes
				.Where(n => n.NodeId != null).OrderBy(n => n.NodeId.Value);
			var bottomNodes = BottomHistoryViewModel.SelectedStatment.QueryPlanUserControlVM.ExecutionPlan.Nodes
				.Where(n => n.NodeId != null).OrderBy(n => n.NodeId.Value);

			if (!m_nodesCompared)
			{
				foreach (var node in topNodes)
				{
					// First fit: each top node, in NodeId order, takes the first not-yet-paired
					// bottom node that TheSameAs accepts, and both sides are linked so neither is
					// reused.
					var similarNode = bottomNodes.Where(n => n.SimilarNode == null)
						.FirstOrDefault(n => n.TheSameAs(node));

					if (similarNode != null)
					{
						node.SimilarNode = similarNode;
						similarNode.SimilarNode = node;
					}
				}
				m_nodesCompared = true;
			}

			// Each call flips the chosen flag and writes it to every numbered node in both plans,
			// so two calls with the same argument turn the highlight off again.
			if (similar)
			{
				HighlightSimilar = !HighlightSimilar;
				topNodes.ForEach(n => n.HighlightSimilar = HighlightSimilar);
				bottomNodes.ForEach(n => n.HighlightSimilar = HighlightSimilar);
			}
			else
			{
				HighlightDifferent = !HighlightDifferent;
				topNodes.ForEach(n => n.HighlightDifferent = HighlightDifferent);
				bottomNodes.ForEach(n => n.HighlightDifferent = HighlightDifferent);
			}
		}

		public void SelectNode(NodeViewModel node)
		{
			// Only the node's own pane is cleared here; the other pane is cleared by
			// OperateNodePair, and only when a partner will be selected there.
			if (IsNodeOnTop(node))
				OnClearTopNodesSelection();
			else
				OnClearBottomNodesSelection();

			OperateNodePair(node);
			node.IsSelected = true;
		}

		public void OperateNodePair(NodeViewModel node)
		{
			// The partner is selected only while similar-highlighting is on for this node and a
			// pair exists; it is then brought into view with OnMoveView.
			if (node.HighlightSimilar && node.SimilarNode != null)
			{
				if (IsNodeOnTop(node))
					OnClearBottomNodesSelection();
				else
					OnClearTopNodesSelection();

				node.SimilarNode.IsSelected = true;
				node.SimilarNode.OnMoveView();
			}
		}

		private bool IsNodeOnTop(NodeViewModel node)
		{
			// Membership is decided by Equals against the top plan's nodes; any node not found
			// there is treated as a bottom node.
			return TopHistoryViewModel.SelectedStatment.QueryPlanUserControlVM.ExecutionPlan.Nodes.Any(n=>n.Equals(node));
		}

        public void ComparePropertiesList(IList<PlanPropertyItemViewModel> sourceProperties,
            IList<PlanPropertyItemViewModel> destProperties)
        {
            if (sourceProperties == null || destProperties == null)
                return;

            // With one side empty, every property and direct child on the other side has its
            // not-equal mark cleared, and no comparison runs.
            if (!sourceProperties.Any())
            {
                foreach (var prop in destProperties)
                {
                    prop.IsNotEqualVisible = false;
                    prop.ChildsModels?.ForEach(p => p.IsNotEqualVisible = false);
                }
            }

            if (!destProperties.Any())
            {
                foreach (var prop in sourceProperties)
                {
                    prop.IsNotEqualVisible = false;
                    prop.ChildsModels?.ForEach(p => p.IsNotEqualVisible = false);
                }
            }

            if (!sourceProperties.Any() || !destProperties.Any())
                return;

            // Runs in both directions so that properties present only in the destination list are
            // marked as well.
            CompareProrps(sourceProperties, destProperties);
            CompareProrps(destProperties, sourceProperties);
        }

        private void CompareProrps(
            IList<PlanPropertyItemViewModel> sourceProperties,
            IList<PlanPropertyItemViewModel> destProperties)
        {
            foreach (var property in sourceProperties)
            {
                property.IsNotEqualVisible = false;

                // A property with a value is marked when the other list has the same name
                // (case-insensitive) with a different value (case-sensitive), or lacks that name;
                // e.g. Cost "1.2" against COST "1.3" is marked. A null value skips to the child
                // check.
                if (property.Value != null &&
                    (destProperties.Any(p => string.Equals(p.Name, property.Name, StringComparison.OrdinalIgnoreCase)
                        && !string.Equals(p.Value, property.Value)) ||
                    !destProperties.Any(p => string.Equals(p.Name, property.Name, StringComparison.OrdinalIgnoreCase))))
                {
                    property.IsNotEqualVisible = true;
                    continue;
                }

                // A parent with children is marked when no same-named counterpart with children
                // exists, or when ProcessChild reports a difference.
                if (property.ChildsModels != null && property.ChildsModels.Any())
                {
                    var sourceProperty = destProperties.FirstOrDefault(p =>
                        string.Equals(p.Name, property.Name, StringComparison.OrdinalIgnoreCase) && p.ChildsModels != null);

                    property.IsNotEqualVisible = sourceProperty == null ||
                        ProcessChild(property.ChildsModels, sourceProperty.ChildsModels);
                }
            }
        }

        private bool ProcessChild(IEnumerable<PlanPropertyItemViewModel> properties, IEnumerable<PlanPropertyItemViewModel> destProperties)
        {
            var propertiesArray = properties as PlanPropertyItemViewModel[] ?? properties.ToArray();
            var destPropertiesArray = destProperties as PlanPropertyItemViewModel[] ?? destProperties.ToArray();
            // Unlike the top level, child values are compared ignoring case, and a child missing
            // on the other side does not count as a difference here.
            if (propertiesArray.Any(property =>
                    destPropertiesArray.Any(
                        p => string.Equals(p.Name, property.Name, StringComparison.OrdinalIgnoreCase) &&
                             !string.Equals(p.Value, property.Value, StringComparison.OrdinalIgnoreCase))))
            {
                return true;
            }

            var sourceChildProperties =
                propertiesArray.Where(p => p.ChildsModels != null)
                    .ToArray();
            var destChildProperties =
                destPropertiesArray.Where(p => p.ChildsModels != null)
                    .ToArray();

            // Otherwise only the number of children that have their own sub-lists is compared: 2
            // against 1 is a difference, 0 against 0 is not, and grandchildren are not inspected.
            return (sourceChildProperties.Length != 0 || destChildProperties.Length != 0) &&
                   sourceChildProperties.Length != destChildProperties.Length;
        }

        #endregion Methods

        #region Event Invocators

        protected virtual void OnClearTopNodesSelection()
		{
			ClearTopNodesSelection?.Invoke(this, EventArgs.Empty);
		}

		protected virtual void OnClearBottomNodesSelection()
		{
			ClearBottomNodesSelection?.Invoke(this, EventArgs.Empty);
		}

		#endregion Event Invocators
	}
}
