using System;
using System.Reflection;

namespace SelsaRen.Search.Ssms.SsmsLibrary
{
    /// <summary>
    /// Object Explorer GUIDs
    /// </summary>
    public class SsmsObjectExplorerGuids
    {
        /// <summary>
        /// Copies each public field of the given object, by name, into a field of this class; a
        /// field missing here, or a value that is not a GUID string, ends the copy and is only
        /// logged.
        /// </summary>
        public SsmsObjectExplorerGuids(object explorerValueInstance)
        {
            try
            {
                Type type = explorerValueInstance.GetType();
                FieldInfo[] fields = type.GetFields();

                foreach (FieldInfo element in fields)
                {
                    Guid id = new Guid(element.GetValue(explorerValueInstance).ToString());
                    // GetField returns null for a name not on this class, so the SetValue call
                    // throws and the loop stops there.
                    GetType().GetField(element.Name).SetValue(this, id);
                }
            }
            catch (Exception ex)
            {
                LogHelper.LogException(ex);
            }
        }

        /// <summary>Standard SSMS package</summary>
        public static readonly Guid Package = new Guid("A4B8E50B-6DC3-400d-97CD-732ADD1F3140");

        /// <summary>Standard SSMS CmdSet</summary>
        public static readonly Guid CmdSet = new Guid("90CE56CA-BCAF-4cd8-9FA9-E231BFBD5EAC");

        /// <summary>Standard SSMS dialog GUID</summary>
        public static readonly Guid ContextMenuItem = new Guid("C5BBAB7B-C802-400e-BC12-AEEE514739DB");

        /// <summary>Standard SSMS GUID Group</summary>
        public static readonly Guid GuidGroup = new Guid("B574F3B6-89B8-4b45-9255-E393C072441B");

        /// <summary>Standard SSMS dialog GUID</summary>
        public static readonly Guid GuidDialog = new Guid("CDBF7F0F-89C0-4389-95BB-6D222320EF63");

        /// <summary>Standard SSMS StandardCommandSet97</summary>
        public static readonly Guid StandardCommandSet97 = new Guid("5efc7975-14bc-11cf-9b2b-00aa00573819");
        
        public static readonly Guid RegisteredServerWindow = new Guid("C609F647-F1B1-4bbc-92D0-04EDF0BC6FCF");

        public static readonly Guid ExplorerWindow = new Guid("D114938F-591C-46cf-A785-500A82D97410");

        public static readonly Guid DsrefPropertyGuidForType = new Guid("58DF95B8-3154-4aab-8EBC-B4BFA1BEE2C3");
        
        /// <summary>
        /// The Guid associated with a <see cref="IVsHierarchyEvents"/> event meaning
        /// that the icon of an item in the hierarchy has changed.
        /// </summary>
        public static readonly Guid NotifyItemChanged = new Guid("1989FCAD-FEDB-4c03-B71C-9B59E51F6A36");

        /// <summary>
        /// The Guid of the ObjectExplorer service.
        /// </summary>
        public static readonly Guid ObjectExplorerService = new Guid("26E139FB-2DD3-49c1-BE58-3F8DA45DBA3A");

        /// <summary>Guid of SchemaView<see cref="ISchemaView"/></summary>
        public static readonly Guid GuidSchemaView = new Guid(0xc6878855, 0x3c1b, 0x4392, 0x97, 0x02, 0x29, 0x81, 0x5b, 0x3f, 0xc5, 0x6f);

        /// <summary>
        /// The Guid that defines the Visual Studio IVsHierarchy window type.
        /// </summary>
        public static readonly Guid VSHierarchyWindow = new Guid(0x7D960B07, 0x7AF8, 0x11D0, 0x8E, 0x5E, 0x0, 0xA0, 0xC9, 0x11, 0x0, 0x5A);
    }
}
