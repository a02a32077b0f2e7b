/*
 * Holds GUIDs for SSMS package, window, command-set and menu identifiers as public static fields,
 * and lets a constructor overwrite them from another object. The constructor reads each public
 * field of the given object, parses its value's text as a Guid and stores it in the field of the
 * same name here.
 */
using System;
using System.Linq;
using System.Reflection;

namespace SelsaRen.Refactor.Ssms.SsmsLibrary
{
    public class SsmsObjectExplorerGuids
    {
        // This assembly
        public static readonly Guid Package = new Guid("A4B8E50B-6DC3-400d-97CD-732ADD1F3140");//{A4B8E50B-6DC3-400d-97CD-732ADD1F3140}

        // SSMS, Object Explorer
        public static readonly Guid ExplorerWindow = new Guid("D114938F-591C-46cf-A785-500A82D97410");//{D114938F-591C-46cf-A785-500A82D97410}

        // SSMS, generic commands
        public static readonly Guid CmdSet = new Guid("90CE56CA-BCAF-4cd8-9FA9-E231BFBD5EAC");//{90CE56CA-BCAF-4cd8-9FA9-E231BFBD5EAC}
        // SSMS, OE contextual menu
        public static readonly Guid GuidGroup = new Guid("B574F3B6-89B8-4b45-9255-E393C072441B");//{B574F3B6-89B8-4b45-9255-E393C072441B}

        // this assembly
        public static readonly Guid ContextMenuItem = new Guid("C5BBAB7B-C802-400e-BC12-AEEE514739DB");//{C5BBAB7B-C802-400e-BC12-AEEE514739DB}

        // this assembly
        public static readonly Guid GuidDialog = new Guid("CDBF7F0F-89C0-4389-95BB-6D222320EF63");//{CDBF7F0F-89C0-4389-95BB-6D222320EF63}

        public static readonly Guid StandardCommandSet97 = new Guid("5efc7975-14bc-11cf-9b2b-00aa00573819");            

        // SSMS, Registered Servers
        public static readonly Guid RegisteredServerWindow = new Guid("C609F647-F1B1-4bbc-92D0-04EDF0BC6FCF");//{C609F647-F1B1-4bbc-92D0-04EDF0BC6FCF}

        // SSMS, Registered Servers
        public static readonly Guid DsrefPropertyGuidForType = new Guid("58DF95B8-3154-4aab-8EBC-B4BFA1BEE2C3");//{58DF95B8-3154-4aab-8EBC-B4BFA1BEE2C3}

        // SSMS, settings
        public static readonly Guid NotifyItemChanged = new Guid("1989FCAD-FEDB-4c03-B71C-9B59E51F6A36");//{1989FCAD-FEDB-4c03-B71C-9B59E51F6A36}

        // SSMS, generic command from the package
        public static readonly Guid ObjectExplorerService = new Guid("26E139FB-2DD3-49c1-BE58-3F8DA45DBA3A");//{26E139FB-2DD3-49c1-BE58-3F8DA45DBA3A}

        // SSMS, context menu for calling out solution schema view
        public static readonly Guid GuidSchemaView = new Guid(3330771029u, 15387, 17298, 151, 2, 41, 129, 91, 63, 197, 111);//{C6878855-3C1B-4392-9702-29815B3FC56F}

        public static readonly Guid VSHierarchyWindow = new Guid(2106985223, 31480, 4560, 142, 94, 0, 160, 201, 17, 0, 90);//{7D960B07-7AF8-11D0-8E5E-00A0C911005A}

        public SsmsObjectExplorerGuids(object explorerValueInstance)
        {
            try
            {
                // A null explorerValueInstance throws here, and like every error in the copy it is
                // caught and logged instead of propagated.
                var type = explorerValueInstance.GetType();

                var fields = type.GetFields();

                foreach (var field in fields)
                {
                    // The source value's ToString must be a parsable GUID string; a
                    // FormatException or a null value stops the loop at that field and keeps the
                    // fields already copied.
                    var guid = new Guid(field.GetValue(explorerValueInstance).ToString());

                    // GetField without binding flags finds public instance and static fields.
                    // Since the fields here are static, SetValue ignores this and changes the
                    // value for every user of the class. A name with no matching field here gives
                    // null and ends the copy.
                    GetType().GetField(field.Name).SetValue(this, guid);
                }
            }
            catch (Exception e)
            {
                LogHelper.LogException(e);
            }
        }
    }
}
