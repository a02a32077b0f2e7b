/*
 * Holds a named report definition, stored as raw bytes for a user, and tracks unsaved edits for
 * display. UserName, DefinitionName and DefinitionData call SetDirty when a new value differs from
 * the current one, which sets IsDirty and raises change notices for IsDirty and the starred
 * friendly name. IsSelected raises its notice without marking the entity dirty and is not among
 * the listed properties.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.ComponentModel;
using SelsaRen.Comply.Shared.Security;

namespace SelsaRen.Comply.Shared.Types.Entities
{
    /// <summary>
    /// Contains information about a report definition
    /// </summary>
    [Serializable]
    [System.Reflection.Obfuscation(Exclude = true, ApplyToMembers = true)]
    public class ReportDefinitionEntity: BaseEntity<System.Guid>, INotifyPropertyChanged
    {
        /// <summary> 
        /// constant holding table name 
        /// </summary> 
        public const string TABLE_NAME = "SelsaRen.ReportDefinition";

        #region public property DefinitionData

        private byte[] m_definitionData;

        public byte[] DefinitionData
        {
            get { return m_definitionData; }
            set
            {
                // For a byte array, != compares references, so assigning a different array with
                // identical contents still marks the entity dirty.
                if (m_definitionData != value) SetDirty();
                m_definitionData = value;
            }
        }

        private void SetDirty()
        {
            IsDirty = true;
            // DefinitionNameFriendly reads IsDirty, so it is raised together with IsDirty to keep
            // a bound label's star in step.
            OnPropertyChanged(p => p.IsDirty);
            OnPropertyChanged(p => p.DefinitionNameFriendly);
        }

        #endregion

        #region public property TableName

        /// <summary> 
        /// Table name for database object 
        /// </summary> 
        public override String TableName
        {
            get { return TABLE_NAME; }
        }

        #endregion

        #region public property UserName

        private string m_userName;

        public string UserName
        {
            get { return m_userName; }
            set
            {
                if (m_userName != value) SetDirty();
                m_userName = value;
            }
        }

        #endregion

        #region public property DefinitionName

        private string m_definitionName;

        public string DefinitionName
        {
            get { return m_definitionName; }
            set
            {
                // SetDirty runs before the new name is stored, so its friendly-name notice can
                // still carry the old name. The notice raised after the assignment is the one that
                // reflects the new name, and it fires on every assignment.
                if (m_definitionName != value) SetDirty();

                m_definitionName = value;
                OnPropertyChanged(p => p.DefinitionNameFriendly);
            }
        }

        #endregion

        #region public property IsSelected

        private bool m_isSelected;

        public bool IsSelected
        {
            get { return m_isSelected; }
            set
            {
                // Selection is not compared or saved, so changing it neither marks the entity
                // dirty nor changes what GetProperties returns.
                m_isSelected = value;

                OnPropertyChanged(p => p.IsSelected);
            }
        }

        #endregion

        #region public property DefinitionNameFriendly

        /// <summary>
        /// Appends " *" while there are unsaved edits: a definition named "Quarterly" with IsDirty
        /// true reads "Quarterly *". Nothing here clears IsDirty.
        /// </summary>
        public string DefinitionNameFriendly { get { return DefinitionName + (IsDirty ? " *" : ""); } }

        #endregion

        #region method GetProperties

        /// <summary>
        /// Returns the stored columns only. IsSelected and DefinitionNameFriendly are display state
        /// and are left out.
        /// </summary>
        public override List<ComplyValue> GetProperties()
        {
            var properties = new List<ComplyValue>
            {
                new ComplyValue("UserName", UserName),
                new ComplyValue("DefinitionName", DefinitionName),
                new ComplyValue("DefinitionData", DefinitionData),
                new ComplyValue("RowTime", RowTime)
            };
            return properties;
        }

        public override List<ComplyValue> GetShortListProperties()
        {
            var properties = new List<ComplyValue>
            {
                new ComplyValue("UserName", UserName),
                new ComplyValue("DefinitionName", DefinitionName)
            };

            return properties;
        }

        #endregion

        #region method PropertyChanged event mechanism

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Passes the property expression to Meta.GetName and raises the event with the name it
        /// returns. Callers refer to properties through lambdas rather than literal strings.
        /// </summary>
        protected void OnPropertyChanged(Expression<Func<ReportDefinitionEntity, object>> expression)
        {
            OnPropertyChanged(Meta.GetName(expression));
        }

        #endregion
    }
}
