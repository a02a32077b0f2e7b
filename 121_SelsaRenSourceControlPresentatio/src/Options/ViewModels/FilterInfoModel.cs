/*
 * Pairs a SQL object's type, schema and name with a checkbox state and a readable type label for a
 * filter list. Both value constructors pass the identity to the base class and set TypeName once.
 * Only Checked changes afterwards, and each change raises PropertyChanged so a bound view stays in
 * sync.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using SelsaRen.SourceControl.Domain.Common;
using SelsaRen.Common.Scripting;

namespace SelsaRen.SourceControl.Presentation.Options.ViewModels
{
    public class FilterInfoModel : SQLObject, INotifyPropertyChanged
    {
        /// <summary>
        /// Leaves Checked false and TypeName null.
        /// </summary>
        public FilterInfoModel()
        {
            
        }

        public FilterInfoModel(SQLObject sqlObject, bool isChecked)
            : base(sqlObject.Type, sqlObject.Schema, sqlObject.Name)
        {
            Checked = isChecked;
            TypeName = SelsaRen.Diff.Engine.Helper.SqlHelper.SqlObjClassFullName(sqlObject.Type);

            //For a "All" sql object type needs to know what containing type to use
            if (TypeName.ToUpper() == "ALL")
                TypeName = "Custom scripts";
        }

        public FilterInfoModel(string schemaName, SqlObjClass objectType, string objectName, bool isChecked)
            : base(objectType, schemaName, objectName)
        {
            Checked = isChecked;
            TypeName = SelsaRen.Diff.Engine.Helper.SqlHelper.SqlObjClassFullName(objectType);

            //For a "All" sql object type needs to know what containing type to use
            if (TypeName.ToUpper() == "ALL")
                TypeName = "Custom scripts";
        }

        private bool m_checked;

        public bool Checked
        {
            get => m_checked;
            set
            {
                // The event is raised on every assignment, even one that repeats the current
                // value.
                m_checked = value;
                OnPropertyChanged();
            }
        }

        public string TypeName
        {
            get;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// With no argument, the calling member's name is supplied, so the call in Checked reports
        /// "Checked".
        /// </summary>
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
