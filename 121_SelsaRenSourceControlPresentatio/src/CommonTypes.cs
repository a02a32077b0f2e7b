/*
 * Declares shared enums for menu commands, grid columns, dedicated model conflict outcomes,
 * keyboard shortcut modifiers and history actions, plus a static holder of delegate hooks.
 * EventHandlerHelper's members are plain static delegate fields. They stay null until other code
 * assigns them, so callers have to check them before invoking. Some of them answer whether the
 * action center or migration script window is visible, and others open those windows for a given
 * control.
 */
using SelsaRen.SourceControl.Domain;
using SelsaRen.SourceControl.Domain.MigrationScripts;
using SelsaRen.SourceControl.Domain.Options.SC_ASCII;
using SelsaRen.SourceControl.Domain.Options.SC_GUI;
using System;
using System.IO.Compression;
using System.Linq.Expressions;
using System.Timers;
using System.Windows.Forms;
using SelsaRen.Common.Console;
using SelsaRen.Common.MsSQL.Db;
using SelsaRen.Common.UI.Controls;
using SelsaRen.SourceControl.Domain.ActionCenter;
using SelsaRen.SourceControl.Domain.BusinessObjects;
using SelsaRen.SourceControl.Domain.Enums;
using SelsaRen.SourceControl.Domain.MergeDiff;
using SelsaRen.SourceControl.Domain.Options;
using SelsaRen.SourceControl.Domain.SearchObject;
using SelsaRen.SourceControl.Presentation.Misc.Classes;
using SelsaRen.SourceControl.Presentation.Properties;
using DevExpress.XtraGrid;

namespace SelsaRen.SourceControl.Presentation
{
    /// <summary>
    /// The values are implicit, from 0 for CommitChange to 21 for ActionCenter in declaration
    /// order, so inserting a member shifts every later value.
    /// </summary>
    public enum MenuEnum
    {
        CommitChange,
        CheckOut,
        CheckOutAndLock,
        ViewLogging,
        StaticDataLink,
        MigrationScripts,
        ObjectHistory,
        Labels,
        UndoCheckOutAndLock,
        UnlinkObject,
        LinkObject,
        Branch,
        Merge,
        ProjectHistory,
        UnlinkDatabase,
        ObjectStatus,
        Options,
        ApplyAllToDatabase,
        GoOnline,
        LinkDatabase,
        StaticDataForm,
        ActionCenter
    }

    public enum GridColumns
    {
        ActionType,
        ChangeType,
        GridType,
        EditedBy,
        CheckedForProcessing,
        DatabaseColumn,
        MigrationScriptGuid,
        ResolveScript
    }

    public enum DedicatedModelConflictActionType
    {
        Conflict,
        KeepTarget,
        TakeSource,
        Merged,
    }

    /// <summary>
    /// Each modifier is its own bit and the combinations are sums of them. For example,
    /// CtrlShiftChar is 2 + 4 + 1 = 7. Because None is 0, Enum.HasFlag(None) is true for any value.
    /// </summary>
    [Flags]
    public enum ShortcutEnum
    {
        None = 0,
        Char = 1,
        Ctrl = 2,
        Shift = 4,
        Alt = 8,
        CtrlChar = Ctrl + Char,
        CtrlAltChar = Ctrl + Alt + Char,
        CtrlShiftChar = Ctrl + Shift + Char,
        CtrlAltShiftChar = Ctrl + Alt + Shift + Char,
        AltChar = Alt + Char,
        AltShiftChar = Alt + Shift + Char,
        ShiftChar = Shift + Char
    }

    public enum HistoryActions
    {
        Add,
        Delete,
        Modify,
    }

    public static class EventHandlerHelper
    {
        /// <summary>
        /// Mutable and shared process-wide. A later assignment replaces the earlier one rather than
        /// adding to it.
        /// </summary>
        public static Action CloseMigrationScript;

        public static Func<bool> IsActionCenterVisible;

        public static Func<bool> IsMigrationScriptVisible;

        public static Action<Control, string> MigrationScriptWindow;

        public static Action<Control> ActionCenterWindow;
        public static Func<string> MigrationScriptWindowCaption;

        public static Action<string, string, MsSQLConnectionInfo> OnMigrationScriptOpen;
    }
}
