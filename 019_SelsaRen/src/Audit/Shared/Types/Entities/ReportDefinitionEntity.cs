/*
 * Holds a named report definition for a user, with its content kept as a byte array. A change to
 * UserName, DefinitionName or DefinitionData calls SetDirty, which sets IsDirty and raises events
 * for IsDirty and DefinitionNameFriendly so a bound view can show the unsaved marker. IsSelected
 * raises only its own event.
 */
using SelsaRen.Audit.Shared.Security;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;

namespace SelsaRen.Audit.Shared.Types.Entities
{
    [Serializable]
    public class ReportDefinitionEntity : BaseEntity<Guid>, INotifyPropertyChanged
    {
        #region Constants
        
        public const string TABLE_NAME = "SelsaRen.ReportDefinition";
        
        #endregion

        #region Member variables
        
        private byte[] m_definitionData;
        private string m_definitionName; 
        private bool m_isSelected;
        private string m_userName;
        
        #endregion

        #region Public events

        public event PropertyChangedEventHandler PropertyChanged;
    
        #endregion
        #region Public properties

        public byte[] DefinitionData
        {
            get { return m_definitionData; }
            // The != compares array references, so assigning a new array with identical bytes
            // still marks the entity dirty, while assigning the same instance does not.
            set { if (m_definitionData != value)
                      SetDirty();
                  m_definitionData = value; }
        }

        public string DefinitionName 
        {
            get { return m_definitionName; }
            // SetDirty runs before the assignment, so the extra DefinitionNameFriendly
            // notification after it is what gives listeners the new name.
            set { if (m_definitionName != value)
                      SetDirty();
                  m_definitionName = value;
                  OnPropertyChanged(p => p.DefinitionNameFriendly);
            }
        }

        public string DefinitionNameFriendly
        {
            // A dirty entity named "Monthly" gives "Monthly *". A null name concatenates as empty,
            // so a dirty entity with no name gives " *".
            get { return DefinitionName + (IsDirty ? " *" : ""); }
        }

        public bool IsSelected
        {
            get { return m_isSelected; }
            // Raises the event on every set, even when the value is unchanged, and leaves IsDirty
            // alone.
            set { m_isSelected = value; OnPropertyChanged(p => p.IsSelected); }
        }
        
        public override string TableName 
        {
            get { return TABLE_NAME; }
        }
        
        public string UserName 
        {
            get{ return m_userName; }
            set { if (m_userName != value)
                      SetDirty();
                  m_userName = value; }
        }
        
        #endregion

        #region Methods

        public override List<ComplyValue> GetProperties()
        {
            return new List<ComplyValue>
            {
                new ComplyValue("UserName", UserName),
                new ComplyValue("DefinitionName", DefinitionName),
                new ComplyValue("DefinitionData", DefinitionData),
                new ComplyValue("RowTime", RowTime)
            };
        }

        public override List<ComplyValue> GetShortListProperties()
        {
            return new List<ComplyValue>
            {
                new ComplyValue("UserName", UserName),
                new ComplyValue("DefinitionName", DefinitionName),
            };
        }

        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Lets callers name a property with a lambda such as p =&gt; p.IsSelected, passing on
        /// whatever Meta.GetName returns for it.
        /// </summary>
        protected void OnPropertyChanged(Expression<Func<ReportDefinitionEntity, object>> expression)
        {
            var name = Meta.GetName(expression);
            OnPropertyChanged(name);
        }

        /// <summary>
        /// Only ever sets the flag to true; no member here clears it.
        /// </summary>
        private void SetDirty()
        {
            IsDirty = true;
            OnPropertyChanged(p => p.IsDirty);
            OnPropertyChanged(p => p.DefinitionNameFriendly);
        }
        
        #endregion
    }
}
