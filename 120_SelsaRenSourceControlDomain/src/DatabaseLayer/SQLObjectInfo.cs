/*
 * Extends SQLObject with a LinkedStatus bit set. Each flag is exposed as a bool property whose
 * setter adds or clears only its own bits. The status-change methods change these flags and then
 * push the new LinkedStatus to the optional node icon. Under opt-in serialization LinkedStatus
 * itself is not written to JSON; the bool properties carry its state and rebuild it through their
 * setters on load.
 */
using SelsaRen.SourceControl.Domain.Common;
using SelsaRen.SourceControl.Domain.NodeIcons;
using Newtonsoft.Json;
using System;
using System.ComponentModel;

namespace SelsaRen.SourceControl.Domain.DatabaseLayer
{
    [JsonObject(MemberSerialization.OptIn)]
    public class SQLObjectInfo : SQLObject
    {
        public SQLObjectInfo()
        {
        }

        /// <summary>
        /// Copies schema, type and name. An object of type All is treated as a custom script.
        /// </summary>
        public SQLObjectInfo(SQLObject sqlObject)
        {
            this.Schema = sqlObject.Schema;
            this.Type = sqlObject.Type;
            this.Name = sqlObject.Name;
            IsCustomScript = Type == SelsaRen.Common.Scripting.SqlObjClass.All;
        }

        #region Properties

        [JsonProperty]
        [DefaultValue(true)]
        public bool CheckedForProcessing { get; set; } = true;

        [JsonProperty]
        public bool IsEdited
        {
            // Reads true if either New or Edited is set. Setting true adds only Edited, while
            // setting false clears both. For example, status New reads as edited, and after
            // IsEdited = false the New bit is gone too.
            get { return (LinkedStatus & (LinkedStatus.New | LinkedStatus.Edited)) > 0; }
            set
            {
                LinkedStatus = value
                    ? LinkedStatus | LinkedStatus.Edited
                    : LinkedStatus & ~(LinkedStatus.New | LinkedStatus.Edited);
            }
        }

        [JsonProperty]
        public bool IsCheckedOut
        {
            get { return (LinkedStatus & LinkedStatus.CheckedOut) > 0; }
            set
            {
                LinkedStatus = value
                    ? LinkedStatus | LinkedStatus.CheckedOut
                    : LinkedStatus & ~LinkedStatus.CheckedOut;
            }
        }

        [JsonProperty]
        public bool IsLocked
        {
            get { return (LinkedStatus & LinkedStatus.Locked) > 0; }
            set
            {
                LinkedStatus = value
                    ? LinkedStatus | LinkedStatus.Locked
                    : LinkedStatus & ~LinkedStatus.Locked;
            }
        }

        [JsonProperty]
        public bool IsExcluded
        {
            get { return (LinkedStatus & LinkedStatus.Excluded) > 0; }
            set
            {

                LinkedStatus = value
                    ? LinkedStatus | LinkedStatus.Excluded
                    : LinkedStatus & ~LinkedStatus.Excluded;


            }
        }

        [JsonProperty]
        public bool IsStaticDataLinked
        {
            get { return (LinkedStatus & LinkedStatus.StaticData) > 0; }
            set
            {

                LinkedStatus = value
                    ? LinkedStatus | LinkedStatus.StaticData
                    : LinkedStatus & ~LinkedStatus.StaticData;


            }
        }

        [JsonProperty]
        public bool IsOtherUser
        {
            get { return (LinkedStatus & LinkedStatus.OtherUser) > 0; }
            set
            {

                LinkedStatus = value
                    ? LinkedStatus | LinkedStatus.OtherUser
                    : LinkedStatus & ~LinkedStatus.OtherUser;
            }
        }

        /// <summary>
        /// This bit set is the single store behind all the bool flag properties above.
        /// </summary>
        public LinkedStatus LinkedStatus { get; set; }

        #endregion Properties

        #region calcased status change

        public void CheckOut(bool state = true)
        {
            IsCheckedOut = state;
            UpdateStatus();
        }

        /// <summary>
        /// Check-out and lock are always given the same state here.
        /// </summary>
        public void ChekcOutAndLock(bool state = true)
        {
            IsCheckedOut = state;
            IsLocked = state;
            UpdateStatus();
        }

        /// <summary>
        /// With editOnly, check-out and lock are kept and only the edited/new state is cleared.
        /// Otherwise all three are released.
        /// </summary>
        public void Commit(bool editOnly)
        {
            if (editOnly == false)
            {
                IsCheckedOut = false;
                IsLocked = false;
            }

            IsEdited = false;
            UpdateStatus();
        }

        public void UpdateStatus()
        {
            // When no icon is attached, only the flags change.
            NodeImageStatus?.UpdateIconStatus(this.LinkedStatus);
        }
        #endregion calcased status change

        #region SOC parameters

        [JsonProperty]
        public Guid MigrationScriptGuid { get; set; }

        [JsonProperty]
        public bool IsCustomScript { get; set; }
        #endregion SOC parameters

        public NodeIconStatus NodeImageStatus { get; set; }

        public void Exclude(bool value)
        {
            IsExcluded = value;
            UpdateStatus();
        }

        public void SetStaticData(bool b)
        {
            IsStaticDataLinked = b;
            UpdateStatus();
        }
    }
}
