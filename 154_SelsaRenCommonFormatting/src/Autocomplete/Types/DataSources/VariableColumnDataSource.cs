/*
 * Provides the columns of one named variable as hints, optionally preceded by a wildcard hint. The
 * columns are the children of the matching variable hint in the collection's variable data source.
 * The list is built at construction and rebuilt when that variable source raises an update naming
 * the variable. It is also rebuilt when the collection reports that its variable data source has
 * changed.
 */
using SelsaRen.Common.Formatting.Autocomplete.Types.Hints;
using SelsaRen.Common.Scripting;
using System;
using System.Collections.Generic;

namespace SelsaRen.Common.Formatting.Autocomplete.Types.DataSources
{
    internal class VariableColumnDataSource : HintDataSource
    {
        private readonly bool m_addAsterisk;
        private readonly HintCollection m_hintCollection;
        private readonly string m_variableName;

        public VariableColumnDataSource(HintCollection hintCollection, string variableName, bool addAsterisk)
        {
            m_hintCollection = hintCollection;
            m_variableName = variableName;
            m_addAsterisk = addAsterisk;

            // The first call fills the hints and subscribes to the current variable source, and
            // registering the handler lets it run again when the collection switches sources.
            VariableHintDataSourceChangedHandler();

            hintCollection.SetVariableHintDataSourceChanged(VariableHintDataSourceChangedHandler);
        }

        internal override bool ShowObjectScript { get { return false; } }

        private void AddNewHints(IEnumerable<IHint> columnHints, IHint parentVariableHint)
        {
            if (m_addAsterisk)
            {
                // The wildcard is added first so it comes before the columns, and it receives the
                // same column hints.
                Hints.Add(new ColumnWildcardHint(this, parentVariableHint, new ObjectName(m_variableName), null,
                    columnHints));
            }

            Hints.AddRange(columnHints);
        }

        private bool CheckVariable(IHint variableHint)
        {
            // Names match case-insensitively, so @Tbl matches @tbl.
            return string.Equals(variableHint.DisplayName, m_variableName, StringComparison.OrdinalIgnoreCase);
        }

        private IHint FindVariableInCollection(IEnumerable<IHint> collection, out IEnumerable<IHint> columnHints)
        {
            columnHints = null;

            if (collection == null)
            {
                return null;
            }

            foreach (IHint hint in collection)
            {
                if (!CheckVariable(hint))
                {
                    continue;
                }

                // A name match whose GetChilds returns null is skipped and the search continues,
                // so the first match that has children wins.
                columnHints = hint.GetChilds(m_hintCollection);

                if (columnHints != null)
                {
                    return hint;
                }
            }

            return null;
        }

        private void Update()
        {
            VariableHintDataSource dataSource = m_hintCollection.VariablesHintDataSource;

            if (dataSource == null)
            {
                return;
            }

            IHint variableHint = FindVariableInCollection(dataSource.GetHints(), out var columnHints);

            Update(variableHint, columnHints);
        }

        private void Update(IHint variableHint, IEnumerable<IHint> columnHints)
        {
            // Without column hints, for example when an update does not include the variable, the
            // current hints stay and no events are raised.
            if (columnHints == null)
            {
                return;
            }

            List<IHint> modifiedHints = new List<IHint>(Hints);
            Hints.Clear();
            AddNewHints(columnHints, variableHint);
            // The previous columns are reported as deleted and the rebuilt list as added.
            GenerateUpdateEvents(new List<IHint>(), modifiedHints, Hints);
        }

        private void VariableHintDataSourceChangedHandler()
        {
            Update();

            if (m_hintCollection.VariablesHintDataSource != null)
            {
                // Each run adds a subscription to whichever variable source is current at that
                // moment.
                m_hintCollection.VariablesHintDataSource.Updated += VariablesHintDataSourceUpdated;
            }
        }

        private void VariablesHintDataSourceUpdated(object sender, HintCollectionUpdateEventArgs e)
        {
            IHint variableHint = FindVariableInCollection(e.Hints, out var columnHints);
            Update(variableHint, columnHints);
        }
    }
}
