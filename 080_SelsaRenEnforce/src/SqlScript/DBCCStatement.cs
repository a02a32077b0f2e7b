/*
 * Works out which DBCC command a parsed statement runs and whether that command is in a fixed
 * deprecated set. Command maps the grammar node name of the statement to a DBCC_COMMAND member.
 * The generic unified rule and any unlisted node name are resolved from text instead, by enum name
 * parsing. IsDeprecated reads Command, so every access reruns the mapping, and nothing is cached.
 */
using System;
using SelsaRen.Enforce.SqlMetaData;

namespace SelsaRen.Enforce.SqlScript
{
    public sealed class DBCCStatement : Statement
    {
        public DBCCStatement(StatementBuilder builder) : base(builder)
        {
            
        }

        /// <summary>
        /// Unrecognized comes back whenever the text cannot be matched, so callers should expect it
        /// alongside the real commands.
        /// </summary>
        public DBCC_COMMAND Command => LazyLoadedCommand();

        /// <summary>
        /// HasFlag is true when every bit of Command is also set in the combined value of the four
        /// listed commands, so SHOWCONTIG, for example, gives true.
        /// </summary>
        public bool IsDeprecated => (
                DBCC_COMMAND.CONCURRENCYVIOLATION |
                DBCC_COMMAND.DBREINDEX |
                DBCC_COMMAND.INDEXDEFRAG |
                DBCC_COMMAND.SHOWCONTIG
            )
            .HasFlag(Command);

        /// <summary>
        /// Dedicated grammar rules are matched by exact, case-sensitive node name. Each case
        /// returns at once, so only names absent from the switch reach the text-based fallback.
        /// </summary>
        private DBCC_COMMAND LazyLoadedCommand()
        {
            switch (Stick.Name)
            {
                case "dbcc_checkalloc_statement":
                    return DBCC_COMMAND.CHECKALLOC;
                case "dbcc_checkcatalog_statement":
                    return DBCC_COMMAND.CHECKCATALOG;
                case "dbcc_checkconstraints_statement":
                    return DBCC_COMMAND.CHECKCONSTRAINTS;
                case "dbcc_checkdb_statement":
                    return DBCC_COMMAND.CHECKDB;
                case "dbcc_checkfilegroup_statement":
                    return DBCC_COMMAND.CHECKFILEGROUP;
                case "dbcc_checkident_statement":
                    return DBCC_COMMAND.CHECKIDENT;
                case "dbcc_checktable_statement":
                    return DBCC_COMMAND.CHECKTABLE;
                case "dbcc_cleantable_statement":
                    return DBCC_COMMAND.CLEANTABLE;
                case "dbcc_dbreindex_statement":
                    return DBCC_COMMAND.DBREINDEX;
                case "dbcc_freeproccache_statement":
                    return DBCC_COMMAND.FREEPROCCACHE;
                case "dbcc_freesystemcache_statement":
                    return DBCC_COMMAND.FREESYSTEMCACHE;
                case "dbcc_help_statement":
                    return DBCC_COMMAND.HELP;
                case "dbcc_indexdefrag_statement":
                    return DBCC_COMMAND.INDEXDEFRAG;
                case "dbcc_inputbuffer_statement":
                    return DBCC_COMMAND.INPUTBUFFER;
                case "dbcc_opentran_statement":
                    return DBCC_COMMAND.OPENTRAN;
                case "dbcc_outputbuffer_statement":
                    return DBCC_COMMAND.OUTPUTBUFFER;
                case "dbcc_show_statistics_statement":
                    return DBCC_COMMAND.SHOW_STATISTICS;
                case "dbcc_showcontig_statement":
                    return DBCC_COMMAND.SHOWCONTIG;
                case "dbcc_shrinkdatabase_statement":
                    return DBCC_COMMAND.SHRINKDATABASE;
                case "dbcc_shrinkfile_statement":
                    return DBCC_COMMAND.SHRINKFILE;
                case "dbcc_sqlperf_statement":
                    return DBCC_COMMAND.SQLPERF;
                case "dbcc_traceoff_statement":
                    return DBCC_COMMAND.TRACEOFF;
                case "dbcc_traceon_statement":
                    return DBCC_COMMAND.TRACEON;
                case "dbcc_tracestatus_statement":
                    return DBCC_COMMAND.TRACESTATUS;
                case "dbcc_updateusage_statement":
                    return DBCC_COMMAND.UPDATEUSAGE;
                case "dbcc_concurrencyviolation_statement":
                    return DBCC_COMMAND.CONCURRENCYVIOLATION;
                case "dbcc_unified_statement":
                    // The generic rule carries the command name in a child node; a name that is not
                    // a DBCC_COMMAND member is reported as Unrecognized.
                    return Enum.TryParse(Stick.Text("dbcc_unified_name"), true, out DBCC_COMMAND unified_command) ? unified_command : DBCC_COMMAND.Unrecognized;
            } //switch (Stick.Name)

            // Fallback for node names not listed above.
            return ParseCommand(Stick.Text());
        }

        /// <summary>
        /// Parses the command word from raw statement text. After NormalizeSpaces it drops the
        /// first five characters, the DBCC keyword and its space, and then cuts everything from the
        /// first '(' on. Example: 'DBCC CHECKDB (mydb)' becomes 'CHECKDB (mydb)'; the bracket is at
        /// index 8, and 'CHECKDB' is then parsed case-insensitively.
        /// </summary>
        private static DBCC_COMMAND ParseCommand(string cmd_full)
        {
            string s = cmd_full.NormalizeSpaces().Substring(5);
            int open_bracket_pos = s.IndexOf('(');
            // With no bracket, IndexOf gives -1 and the whole remainder is parsed, so 'DBCC
            // OPENTRAN' gives 'OPENTRAN'. A bracket at index 0 leaves the text unchanged, and
            // parsing then ends in Unrecognized.
            if (open_bracket_pos > 0)
                s = s.Left((uint) open_bracket_pos).TrimEnd();
            try
            {
                DBCC_COMMAND result = (DBCC_COMMAND) Enum.Parse(typeof(DBCC_COMMAND), s, true);
                // Enum.Parse also accepts numeric strings that name no member, and IsDefined turns
                // those into Unrecognized. The catch covers text that is not a member name at all.
                return Enum.IsDefined(typeof(DBCC_COMMAND), result) ? result : DBCC_COMMAND.Unrecognized;
            }
            catch
            {
                return DBCC_COMMAND.Unrecognized;
            }
        } //ParseCommand()

    } //class DBCCStatement
} //namespace SelsaRen.Enforce.SqlScript
