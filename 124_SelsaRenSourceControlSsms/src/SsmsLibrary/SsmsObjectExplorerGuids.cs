using System;
using System.Reflection;
using SelsaRen.SourceControl.SC;

namespace SelsaRen.SourceControl.Ssms.SsmsLibrary
{
	/// <summary>
	/// List of ids for retrieving management toolset interfaces.
	/// </summary>
	internal class SsmsObjectExplorerGuids
	{
		/// <summary>
		/// Copies each public field of the given object, by matching name, as a Guid onto this
		/// instance.
		/// </summary>
		public SsmsObjectExplorerGuids(object explorerValueInstance)
		{
			try
			{
				// Every field value must parse as a Guid and have a same-named field here; the
				// first failure is logged and stops the copy.
				var fields = explorerValueInstance.GetType().GetFields();
				foreach (var fieldInfo in fields)
				{
					var guid =
						new Guid(fieldInfo.GetValue(explorerValueInstance).ToString());
					// The matching fields here are static readonly, so writing to them goes
					// through reflection.
					GetType().GetField(fieldInfo.Name).SetValue(this, guid);
				}
			}
			catch (Exception e)
			{
				LogHelper.LogException("SsmsObjectExplorerGuids:", e);
			}
		}

		/// <summary>
		/// Guid of the package (as listed in the Resource directive file.) used to enable to call GetService for 
		/// issuing commands, calling functions, adding menus, etc. from within the shell.
		/// </summary>
		public static readonly Guid Package = new Guid("A4B8E50B-6DC3-400d-97CD-732ADD1F3140");

		/// <summary>
		/// Guid of the actual Object Explorer tree. This must have a ToolWindow directive in the VSPackage attribute class above.
		/// </summary>
		public static readonly Guid ExplorerWindow = new Guid("D114938F-591C-46cf-A785-500A82D97410");

		/// <summary>
		/// Guid of the commandset referenced in the resource file, i.e. the set of your commands.
		/// </summary>
		public static readonly Guid CmdSet = new Guid("90CE56CA-BCAF-4cd8-9FA9-E231BFBD5EAC");

		/// <summary>
		/// Guid the same as CmdSet above, but implemented on the .NET side.
		/// Used to implement the IVsPackage interface.
		/// </summary>
		public static readonly Guid GuidGroup = new Guid("B574F3B6-89B8-4b45-9255-E393C072441B");

		/// <summary>
		/// Guid of the menu that is visible when you right-click on an item in the tree.
		/// </summary>
		public static readonly Guid ContextMenuItem = new Guid("C5BBAB7B-C802-400e-BC12-AEEE514739DB");

		/// <summary>
		/// Guid of the dialog page for tools->options.
		/// </summary>
		public static readonly Guid GuidDialog = new Guid("CDBF7F0F-89C0-4389-95BB-6D222320EF63");

		/// <summary>
		/// Guid of the generic OLE command set
		/// </summary>
		public static readonly Guid StandardCommandSet97 = new Guid("5efc7975-14bc-11cf-9b2b-00aa00573819");

		/// <summary>
		/// Guid of the Registered Servers tool window
		/// </summary>
		public static readonly Guid RegisteredServerWindow =
			new Guid("C609F647-F1B1-4bbc-92D0-04EDF0BC6FCF");

		/// <summary>
		/// Guid of a property for a type that allows you to set a factory for DataSchemaReference
		/// </summary>
		public static readonly Guid DsrefPropertyGuidForType =
			new Guid("58DF95B8-3154-4aab-8EBC-B4BFA1BEE2C3");

		/// <summary>
		/// Guid of the notification when a property changes
		/// </summary>
		public static readonly Guid NotifyItemChanged =
			new Guid("1989FCAD-FEDB-4c03-B71C-9B59E51F6A36");

		/// <summary>
		/// Guid of the Object Explorer service
		/// </summary>
		public static readonly Guid ObjectExplorerService =
			new Guid("26E139FB-2DD3-49c1-BE58-3F8DA45DBA3A");

		/// <summary>
		/// Schema view Guid
		/// </summary>
		public static readonly Guid GuidSchemaView = new Guid(0xc6878855, 0x3c1b, 0x4392, 0x97, 0x2, 0x29, 0x81, 0x5b, 0x3f, 0xc5, 0x6f);

		/// <summary>
		/// Guid of the IVsHierarchy window (installed by VS.NET IDE)
		/// Required in order to support F1 help
		/// </summary>
		public static readonly Guid VSHierarchyWindow =
			new Guid(0x7D960B07, 0x7AF8, 0x11D0, 0x8E, 0x5E, 0x00, 0xA0, 0xC9, 0x11, 0x00, 0x5A);
	}
}
