/*
 * Immutable bundle of thirteen permission flags, fixed when built through the constructor or the
 * SetCheck factory; SetCheckAll gives the set with every flag granted.
 */
namespace SelsaRen.Common.Documenter.Classes
{
    public class PermissionObjectSet
    {
        /// <summary>
        /// All thirteen arguments are positional bools, so swapping two still compiles and goes
        /// unnoticed. The parameter order here differs from the alphabetical order of the
        /// properties below.
        /// </summary>
        public PermissionObjectSet(bool valueAlter, bool valueControl, bool valueSelect, bool valueInsert,
            bool valueUpdate, bool valueDelete, bool valueExecute, bool valueDRI, bool valueTake,
            bool valueView, bool valueColumns, bool valueReceive, bool valueSend)
        {
            Alter = valueAlter;
            Control = valueControl;
            Select = valueSelect;
            Insert = valueInsert;
            Update = valueUpdate;
            Delete = valueDelete;
            Execute = valueExecute;
            DRI = valueDRI;
            Take = valueTake;
            View = valueView;
            Columns = valueColumns;
            Receive = valueReceive;
            Send = valueSend;
        }

        /// <summary>
        /// Getter-only, so no flag can change after construction.
        /// </summary>
        public bool Alter { get; }

        public bool Columns { get; }

        public bool Control { get; }

        public bool Delete { get; }

        public bool DRI { get; }

        public bool Execute { get; }

        public bool Insert { get; }

        public bool Receive { get; }

        public bool Select { get; }

        public bool Send { get; }

        public bool Take { get; }

        public bool Update { get; }

        public bool View { get; }

        /// <summary>
        /// Passes its arguments through unchanged and in the same order; each call returns a new
        /// instance.
        /// </summary>
        public static PermissionObjectSet SetCheck(bool valueAlter, bool valueControl, bool valueSelect,
            bool valueInsert, bool valueUpdate, bool valueDelete, bool valueExecute, bool valueDRI, bool valueTake,
            bool valueView, bool valueColumns, bool valueReceive, bool valueSend)
        {
            return new PermissionObjectSet(valueAlter, valueControl, valueSelect, valueInsert, valueUpdate,
                valueDelete, valueExecute, valueDRI, valueTake, valueView, valueColumns, valueReceive, valueSend);
        }

        /// <summary>
        /// Every flag set to true, as a new instance on each call.
        /// </summary>
        public static PermissionObjectSet SetCheckAll()
        {
            return SetCheck(true, true, true, true, true, true, true, true, true, true, true, true, true);
        }
    }
}
