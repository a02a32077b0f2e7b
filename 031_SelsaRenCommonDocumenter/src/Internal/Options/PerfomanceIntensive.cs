/*
 * Eight independent settable flags with no logic or validation; each starts false, and nothing
 * here ties one flag to another.
 */
namespace SelsaRen.Common.Documenter.Internal.Options
{
    class PerfomanceIntensive
    {
        public bool Ddl { get; set; }
        public bool Dependencies { get; set; }
        public bool ExplicitlyParse { get; set; }
        public bool ExtraAttributes { get; set; }
        public bool GraphicDependencies { get; set; }
        public bool IncludeSystemObjects { get; set; }
        public bool StatisticalDataAnalysis { get; set; }
        public bool SyntaxHighlighting { get; set; }
    }
}
