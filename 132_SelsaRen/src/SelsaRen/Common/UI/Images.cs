/*
 * Maps the values of two icon enums, Png32 and Png16, to images held in Utility.Images through two
 * indexers on one shared instance. Each indexer tests the key against a fixed list of values, and
 * the first match decides the image. A value with no match gives null. Several keys deliberately
 * share the same image. ImageList16 is stored for callers and is not used by the lookups.
 */
using System.Drawing;
using System.Windows.Forms;

using Microsoft.Win32;

namespace SelsaRen.Common.UI {
    using Utility = SelsaRen.Trigger.Utility;

    public class Images
    {
		/// <summary>
		/// Created once when the type is initialised. Instance always hands back this object, so a
		/// value given to ImageList16 through Instance is seen by every caller.
		/// </summary>
		private static Images m_images = new Images();
		public static Images Instance { get { return m_images; } }
		/// <summary>
		/// Stays null until a caller assigns it; neither indexer reads it.
		/// </summary>
		public ImageList ImageList16 { get; set; }

		/// <summary>
		/// Only three Png32 values are mapped. DATABASE_LIVE and TRAINING both resolve to
		/// Database_32.
		/// </summary>
		public Image this[Png32 p]
		{
			get
			{
				if (p == Png32.DATABASE_BACKUP)
					return Utility.Images.Database_Backup_32;
				if (p == Png32.DATABASE_LIVE)
					return Utility.Images.Database_32;
				if (p == Png32.TRAINING)
					return Utility.Images.Database_32;

				// Every Png32 value outside the three above ends here, so callers must cope with a
				// null image.
				return null;
			}
		}

		/// <summary>
		/// Tests run top to bottom, and the first equality that holds returns. If two enum names
		/// share one underlying value, only the earlier test is ever reached for it.
		/// </summary>
		public Image this[Png16 p]
		{
			get
			{
				// default(Png16) is the enum's zero value, so a Png16 left unassigned shows the
				// filter image. Any named member whose value is zero is also caught here before
				// the tests below.
				if (p == default(Png16))
					return Utility.Images.dbTable_Filter_16;
				if (p == Png16.OBJECT_TABLE)
					return Utility.Images.dbTable;
				if (p == Png16.FIELD_PRIMARY)
					return Utility.Images.Record_Protected_16;
				if (p == Png16.FIELD)
					return Utility.Images.Record_16;

				if (p == Png16.TIME_CONSUMING)
					return Utility.Images.Clock_16;
				
				if (p == Png16.RUN)
					return Utility.Images.mm_Forward_16;
				if (p == Png16.DEFAULTS)
					return Utility.Images.Stencil_New_16;
				if (p == Png16.UNCHECK_ALL)
					return Utility.Images.Control_Un_Check_Box_16;

				if (p == Png16.CHECK_OUT)
					return Utility.Images.Com_Add_Ins_16;

				if (p == Png16.OBJECT_TRIGGER)
					return Utility.Images.Trigger_16;
				if (p == Png16.OBJECT_DDLTRIGGER)
					return Utility.Images.DDLTrigger_16;
                if (p == Png16.OBJECT_USER)
					return Utility.Images.User_Blue_16;
				if (p == Png16.DATABASE_LIVE)
					return Utility.Images.Database_16;
				// Returns the same Table_Delete_16 image as AUDIT_TRIGGER_DELETE further down.
				if (p == Png16.RECOVERY_DROPPED_TABLE)
					return Utility.Images.Table_Delete_16;

				if (p == Png16.REFRESH)
					return Utility.Images.Refresh_16;

				if (p == Png16.SHOW_HISTORY)
					return Utility.Images.History_16;

                //bookmarks
				if (p == Png16.BOOKMARK_NEXT)
					return Utility.Images.Bookmark_next_16;
				if (p == Png16.BOOKMARK_CLEAR)
					return Utility.Images.Bookmark_Delete_16;
                if (p == Png16.BOOKMARK_PREV)
					return Utility.Images.Bookmark_previous_16;
                if (p == Png16.BOOKMARK_TOGGLE)
					return Utility.Images.Bookmarks_Toggle_16;

				if (p == Png16.TEMPLATES)
					return Utility.Images.Template_16;
				
				if (p == Png16.CHECK)
					return Utility.Images.Control_Check_Box_16;

				if (p == Png16.CANCELLED)
					return Utility.Images.Stop_16;
				if (p == Png16.CHECK_BLUE)
					return Utility.Images.Check_Blue_16;
				
                if (p == Png16.AUDIT_TRIGGER_DELETE)
					return Utility.Images.Table_Delete_16;
				if (p == Png16.AUDIT_TRIGGER_UPDATE)
					return Utility.Images.Table_Autoformat_16;
				if (p == Png16.INSERT_ALTERNATE)
					return Utility.Images.Table_Alternate_16;
				
				if (p == Png16.PROPERTY_PAGE)
					return Utility.Images.Property_16;
				
				if (p == Png16.EDIT_LINENUMBERS)
					return Utility.Images.Line_Numbers_16;
				if (p == Png16.EDIT_LEFTMARGIN)
					return Utility.Images.Left_Margin_16;
				
				if (p == Png16.HELP)
					return Utility.Images.Help_16;

				if (p == Png16.SAVE)
					return Utility.Images.Save_16;
				if (p == Png16.PRINT)
					return Utility.Images.Print_Manual_16;
				
				if (p == Png16.FILE_NEW)
					return Utility.Images.Document_New_16;

				if (p == Png16.DELETE)
					return Utility.Images.Delete_Red_16;
				if (p == Png16.EDIT_FIND)
					return Utility.Images.Find_16;
				if (p == Png16.DIFF_MASTER)
					return Utility.Images.Fill_Right_16;
				if (p == Png16.EDIT_PASTE)
					return Utility.Images.Paste_16;
				if (p == Png16.EDIT_REDO)
					return Utility.Images.Redo_16;
				if (p == Png16.EDIT_REPLACE)
					return Utility.Images.Replace_16;
				if (p == Png16.EDIT_UNDO)
					return Utility.Images.Undo_16;
				
				if (p == Png16.FILE_OPEN)
					return Utility.Images.Folder_Open_16;

				// CHECK_ALL reuses the image already returned for CHECK.
				if (p == Png16.CHECK_ALL)
					return Utility.Images.Control_Check_Box_16;
				if (p == Png16.CHECK_GREEN)
					return Utility.Images.Check_Green_16;
				if (p == Png16.COMPUTER)
					return Utility.Images.PC_16;
				
				if (p == Png16.COLUMN)
					return Utility.Images.Table_Select_Column_16;
				
				if (p == Png16.GRID_GROUP)
					return Utility.Images.Group_16;
				if (p == Png16.GRID_GROUP_EXPAND)
					return Utility.Images.Expand_All_16;
				if (p == Png16.GRID_GROUP_COLLAPSE)
					return Utility.Images.Collapse_All_16;

				// GROUP_BY reuses the Group_16 image of GRID_GROUP.
				if (p == Png16.GROUP_BY)
					return Utility.Images.Group_16;
				if (p == Png16.FILTER_NORMAL)
					return Utility.Images.Filter_16;
				if (p == Png16.COMPILE)
					return Utility.Images.Compile_16;
				if (p == Png16.SAVE_AS)
					return Utility.Images.Save_As_16;
				if (p == Png16.CHECK_UPDATES)
					return Utility.Images.Get_Updates_16;
				if (p == Png16.EDIT_COPY)
					return Utility.Images.Notebook_Edit_16;
				if (p == Png16.EDIT_CUT)
					return Utility.Images.Cut_16;

				if (p == Png16.FIELD_CHOOSER)
					return Utility.Images.Field_Choose_16;
				if (p == Png16.IDENTITY_COLUMN)
					return Utility.Images.Touch_Mode_16;

				if (p == Png16.INDEX)
					return Utility.Images.Tree_View_16;
				if (p == Png16.DOUBLE_VIEW)
					return Utility.Images.dbTable_View_16;
				if (p == Png16.OBJECT_VIEW)
					return Utility.Images.Object_Browser_16;
				if (p == Png16.FK)
					return Utility.Images.Foreign_Key_16;
				if (p == Png16.KEY)
					return Utility.Images.Key_16;
				if (p == Png16.OBJECT_PROCEDURE)
					return Utility.Images.Procedure_16;
				if (p == Png16.SCRIPT_OUTPUT)
					return Utility.Images.Script_Options_16;
				if (p == Png16.MODULE_STRUCTURE)
					return Utility.Images.Module_16;
				if (p == Png16.SERVER)
					return Utility.Images.Server_16;
				if(p == Png16.VIEW_DDL)
					return Utility.Images.Script_View_16;
				if(p == Png16.DELETE_METRO)
					return Utility.Images.Delete_Metro_16;
				if (p == Png16.WARNING)
					return Utility.Images.Warning;

				// Reached by any Png16 value not listed above, so the caller gets null rather than
				// a placeholder image.
				return null;
			}
		}
    }
}
