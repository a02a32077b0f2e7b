/*
 * Identifiers for tooltip entries. They are plain sequential values from 0 upward in declaration
 * order, so inserting or reordering a member renumbers every member after it.
 */
namespace SelsaRen.Common.Documenter.Controls.Classes
{
    public enum TooltipItem
    {
        /// <summary>
        /// TipNone is 0, so it is the value an unset TooltipItem field holds.
        /// </summary>
        TipNone,
        TipSummaryInformation,
        TipIncludeSystemObject,
        TipIncludeDdl,
        TipSyntaxHighlight,
        TipIncludeColumnsNames,
        TipIncludeFileGroup,
        TipIncludeOwnerSchema,
        TipIncludeResultSet,
        TipUseDefaultSchemaQualification,
        TipShowSectionWithNoMetadata,
        TipShowNonExistingNodes,
        TipShowSrvNode,
        TipExtendedProperty,
        TipShowExtendedProperty,
        TipStatistics,
        TipIncludeObjects,
        TipParseExplicit,
        TipIncludeGraphicalDeps,
        TipDocumentation,
        TipIncludeDep,
        TipIncludeBookmarks,
        TipIncludeExtraAttr,
        TipIncludeWordToc,
        TipControlFlowDiagrams,
        TipDataFlowDiagrams,
        IncludePackageSource,
        DataModels,
        Dependency,
        ExplicitlyParse,
        GraphicalDependencies,
        DependencyUseShortName
    }
}
