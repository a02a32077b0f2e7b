/*
 * Holds Guid constants for explorer windows, command sets and services, plus a constructor that
 * overwrites same-named fields from another object's public fields.
 */
using System;
using System.Reflection;
using SelsaRen.SourceControlTool;

namespace SelsaRen.SourceControl.Ssms.SsmsLibrary
{
    internal class SsmsObjectExplorerGuids
    {
        /// <summary>
        /// Each public field value on the given object is turned into a string, parsed as a Guid
        /// and written to the field of the same name here. GetField without binding flags searches
        /// public instance and static fields, so the static fields below are the targets. A missing
        /// name, a null value or an unparsable string throws and ends the loop; the exception is
        /// logged, not rethrown.
        /// </summary>
        public SsmsObjectExplorerGuids(object explorerValueInstance)
        {
            try
            {
                Type type = explorerValueInstance.GetType();
                FieldInfo[] explorerValueFieldInfos = type.GetFields();
                foreach (FieldInfo currentExplorerFieldInfo in explorerValueFieldInfos)
                {
                    // Update the explorer guid according of the specified type
                    Guid explorerGuid = new Guid((currentExplorerFieldInfo.GetValue(explorerValueInstance)).ToString());
                    this.GetType().GetField(currentExplorerFieldInfo.Name).SetValue(this, explorerGuid);
                }
            }
            catch (Exception e)
            {
                LogHelper.LogException(e);
            }
        }

        public static readonly Guid Package = new Guid("A4B8E50B-6DC3-400d-97CD-732ADD1F3140");
        public static readonly Guid ExplorerWindow = new Guid("D114938F-591C-46cf-A785-500A82D97410");
        public static readonly Guid CmdSet = new Guid("90CE56CA-BCAF-4cd8-9FA9-E231BFBD5EAC");
        public static readonly Guid GuidGroup = new Guid("B574F3B6-89B8-4b45-9255-E393C072441B");
        public static readonly Guid ContextMenuItem = new Guid("C5BBAB7B-C802-400e-BC12-AEEE514739DB");
        public static readonly Guid GuidDialog = new Guid("CDBF7F0F-89C0-4389-95BB-6D222320EF63");
        public static readonly Guid StandardCommandSet97 = new Guid("5efc7975-14bc-11cf-9b2b-00aa00573819");
        public static readonly Guid RegisteredServerWindow = new Guid("C609F647-F1B1-4bbc-92D0-04EDF0BC6FCF");
        public static readonly Guid DsrefPropertyGuidForType = new Guid("58DF95B8-3154-4aab-8EBC-B4BFA1BEE2C3");
        public static readonly Guid NotifyItemChanged = new Guid("1989FCAD-FEDB-4c03-B71C-9B59E51F6A36");
        public static readonly Guid ObjectExplorerService = new Guid("26E139FB-2DD3-49c1-BE58-3F8DA45DBA3A");

        /// <summary>
        /// Built from numeric parts rather than a string.
        /// </summary>
        public static readonly Guid GuidSchemaView = new Guid(0xC6878855U, 0x3C1B, 0x4392, 0x97, 0x02, 0x29, 0x81, 0x5B, 0x3F, 0xC5, 0x6F);
        public static readonly Guid VSHierarchyWindow = new Guid(0x7D960B07, 0x7AF8, 0x11D0, 0x8E, 0x5E, 0x00, 0xA0, 0xC9, 0x11, 0x00, 0x5A);
    }
}
