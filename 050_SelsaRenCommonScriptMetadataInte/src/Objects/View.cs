/*
 * Holds a view's metadata. The select definition is kept unparsed until link resolution, when
 * ResolveLinks loads its columns once through ColumnParser. SaveData writes the view's row for the
 * views table and passes other tables to the base class.
 */
using System.Collections.Generic;

using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.ScriptMetadata.Helpers;
using SelsaRen.Common.ScriptMetadata.Internal.Enums;
using SelsaRen.Common.ScriptMetadata.Internal.Objects;

namespace SelsaRen.Common.ScriptMetadata.Internal.Objects
{
    internal class View : BodyObject
    {
        private const int DATA_SPACE_ID = 1;
        private int m_viewRows;
        private NonterminalToken m_selectDefinition;

        private bool m_isParsedBody;

        public View(DataObjectsStore dataObjectsStore)
            : base(dataObjectsStore, Enums.SqlTypes.View)
        {
            object_type = "V";
            IsRecompiled = false;
        }

        internal NonterminalToken SelectDefinition
        {
            set { m_selectDefinition = value; }
        }

        internal bool IsParsedBody
        {
            // True when there is no select definition to parse or when its columns were already
            // loaded.
            get { return m_selectDefinition == null || m_isParsedBody; }
        }

        public void SetViewRows(int value)
        {
            m_viewRows = value;
        }

        internal override bool SaveData(object[] values, Enums.SaveDataEnum saveDataEnum)
        {
            if (saveDataEnum == Enums.SaveDataEnum.views)
            {
                values[0] = Id;
                values[1] = DATA_SPACE_ID;
                values[2] = (long)m_viewRows;
                return true;
            }
            else
            {
                return base.SaveData(values, saveDataEnum);
            }
        }

        internal override bool ResolveLinks(bool generate, List<DependentObject> dependentObjects)
        {
            // Stops only when base resolution fails during generation. Without generate, the
            // columns are still loaded after a base failure.
            if (!base.ResolveLinks(generate, dependentObjects) && generate)
                return false;
            
            if (!IsParsedBody)
            {
                // Set before parsing, so the columns are loaded at most once even if LoadColumns
                // throws.
                m_isParsedBody = true;
                ColumnParser columnParser = new ColumnParser(DataObjectsStore.MetadataSource);
                columnParser.LoadColumns(m_selectDefinition, this);
            }
            return true;
        }
    }
}
