/*
 * Bit flags naming the selectable Tableau items, with members at consecutive powers of two from
 * 0x0001 to 0x0200. Each member pairs a short alias with a description key in the CliStrings
 * resources.
 */
using SelsaRen.Common.Cli;
using SelsaRen.Common.Documenter.Internal.DataSources;
using System;

namespace SelsaRen.Common.Documenter.Classes.Options
{
    [Flags]
    public enum TableauOptionTypes
    {
        [CliAlias("n")]
        [CliDescription("NoneValueHelp", typeof(Properties.CliStrings))]
        None = 0x0,

        /// <summary>
        /// The alias tp selects Projects here, while TriggerOptionTypes uses tp for Type, so the
        /// meaning of an alias depends on the enum type.
        /// </summary>
        [CliAlias("tp")]
        [CliDescription("TableauProjectsHelp", typeof(Properties.CliStrings))]
        Projects = 0x0001,

        [CliAlias("tds")]
        [CliDescription("TableauDataSourcesHelp", typeof(Properties.CliStrings))]
        DataSources = 0x0002,

        /// <summary>
        /// DataSourceTables and DataSourceTableColumns are independent bits; setting one does not
        /// set the other.
        /// </summary>
        [CliAlias("tdst")]
        [CliDescription("TableauDataSourceTablesHelp", typeof(Properties.CliStrings))]
        DataSourceTables = 0x0004,

        [CliAlias("tdsc")]
        [CliDescription("TableauDataSourceTableColumnsHelp", typeof(Properties.CliStrings))]
        DataSourceTableColumns = 0x0008,

        [CliAlias("tw")]
        [CliDescription("TableauWorkbooksHelp", typeof(Properties.CliStrings))]
        Workbooks = 0x0010,

        [CliAlias("twv")]
        [CliDescription("TableauWorkbookViewsHelp", typeof(Properties.CliStrings))]
        Views = 0x0020,

        [CliAlias("tu")]
        [CliDescription("TableauUsersHelp", typeof(Properties.CliStrings))]
        Users = 0x0040,

        [CliAlias("tg")]
        [CliDescription("TableauGroupsHelp", typeof(Properties.CliStrings))]
        Groups = 0x0080,

        [CliAlias("ts")]
        [CliDescription("TableauSchedulesHelp", typeof(Properties.CliStrings))]
        Schedules = 0x0100,

        [CliAlias("tsb")]
        [CliDescription("TableauSubscriptionsHelp", typeof(Properties.CliStrings))]
        Subscriptions = 0x0200,

        /// <summary>
        /// Default ORs all ten item flags, 0x0001 through 0x0200, giving 0x03FF; a new member
        /// becomes part of it only if it is added to this expression.
        /// </summary>
        [CliAlias("d")]
        [CliDescription("DefaultValueHelp", typeof(Properties.CliStrings))]
        Default = Projects | DataSources | DataSourceTables | DataSourceTableColumns | Workbooks |
                  Views | Users | Groups | Schedules | Subscriptions
    }
}
