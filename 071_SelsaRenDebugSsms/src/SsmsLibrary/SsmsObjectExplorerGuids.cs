/*
 * Keeps a set of Guids as static fields with built-in defaults. A constructor can overwrite them
 * from the same-named public fields of another object, found by reflection. Because the fields are
 * static, creating one instance changes the values every caller sees. The instance itself holds no
 * state.
 */
using System;

namespace SelsaRen.Debug.Ssms.SsmsLibrary
{
    public class SsmsObjectExplorerGuids
    {
        #region "Public Members"
        public static readonly Guid package = new Guid("A4B8E50B-6DC3-400d-97CD-732ADD1F3140");
        public static readonly Guid explorerWindow = new Guid("D114938F-591C-46cf-A785-500A82D97410");
        public static readonly Guid cmdSet = new Guid("90CE56CA-BCAF-4cd8-9FA9-E231BFBD5EAC");
        public static readonly Guid guidGroup = new Guid("B574F3B6-89B8-4b45-9255-E393C072441B");
        public static readonly Guid contextMenuItem = new Guid("C5BBAB7B-C802-400e-BC12-AEEE514739DB");
        public static readonly Guid guidDialog = new Guid("CDBF7F0F-89C0-4389-95BB-6D222320EF63");
        public static readonly Guid StandardCommandSet97 = new Guid("{5efc7975-14bc-11cf-9b2b-00aa00573819}");
        public static readonly Guid registeredServerwWindow = new Guid("C609F647-F1B1-4bbc-92D0-04EDF0BC6FCF");
        public static readonly Guid dsrefPropertyGuidForType = new Guid("58DF95B8-3154-4aab-8EBC-B4BFA1BEE2C3");
        public static readonly Guid notifyItemChanged = new Guid("1989FCAD-FEDB-4c03-B71C-9B59E51F6A36");
        public static readonly Guid objectExplorerService = new Guid("26E139FB-2DD3-49c1-BE58-3F8DA45DBA3A");
        /// <summary>
        /// These two Guids are built from integer parts rather than parsed from a string.
        /// </summary>
        public static readonly Guid guidSchemaView = new Guid(0xC6878855, 0x3C1B, 0x4392, 0x97, 0x02, 0x29, 0x81, 0x5B, 0x3f, 0xC5, 0x6f);
        public static readonly Guid vsHierarchyWindow = new Guid(0x7d960b07, 0x7af8, 0x11d0, 0x8e, 0x5e, 0x00, 0xa0, 0xc9, 0x11, 0x00, 0x5a);
        #endregion "Public Members"
        #region Construction & Destruction
        /// <summary>
        /// Reads every public field of the given object, turns each value into text, parses that
        /// text as a Guid and stores it in this class's field of the same name. Any failure ends
        /// the copy silently, keeping the fields already copied and the defaults for the rest.
        /// Failures include a null argument, a source field with no match here, or text that is not
        /// a Guid.
        /// </summary>
        public SsmsObjectExplorerGuids(object objectExplorerGuidsInstance)
        {
            try
            {
                Type objectExplorerGuidsType = objectExplorerGuidsInstance.GetType();
                System.Reflection.FieldInfo[] fieldInfoCollection = objectExplorerGuidsType.GetFields();
                foreach (System.Reflection.FieldInfo fieldInfo in fieldInfoCollection)
                {
                    Guid value = new Guid(fieldInfo.GetValue(objectExplorerGuidsInstance).ToString());                    
                    // GetField finds only public fields here. SetValue ignores its instance
                    // argument because the target fields are static.
                    this.GetType().GetField(fieldInfo.Name).SetValue(this, value);
                }                
            }
            catch (Exception){}
        }
        #endregion
    }
}
