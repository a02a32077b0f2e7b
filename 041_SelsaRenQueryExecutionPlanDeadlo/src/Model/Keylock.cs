/*
 * Wraps one deadlock resource record and exposes its fields as properties for display, turning
 * zero numeric ids into null and building labels from the lock type. Each getter reads the wrapped
 * record when called, and only the objectname setter writes back into it. The owner and waiter
 * process lists start empty and are handed out as the same live instances, so callers fill them
 * directly. IsVisible is the only property that raises PropertyChanged.
 */
using SelsaRen.QueryExecutionPlan.Deadlocks.Interop.Diagram;
using SelsaRen.QueryExecutionPlan.Deadlocks.Properties;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.CompilerServices;

namespace SelsaRen.QueryExecutionPlan.Deadlocks.Model
{
    public partial class Keylock : ICollabsable, IHasProperties, INotifyPropertyChanged
    {
        /// <summary>
        /// Wrapped record that every property reads when it is accessed; nothing is cached from it.
        /// </summary>
        deadlocklistDeadlockKeylock _dto;

        /// <summary>
        /// Created empty in the constructor; Owners returns this same list, so callers add owners
        /// to it directly.
        /// </summary>
        List<ProcessHolder> _owners;

        List<ProcessHolder> _waiters;

        /// <summary>
        /// Backing field for IsVisible.
        /// </summary>
        bool m_isVisible;

        public Keylock(deadlocklistDeadlockKeylock dto)
        {
            _owners = new List<ProcessHolder>();
            _waiters = new List<ProcessHolder>();
            _dto = dto;
        }

        public ulong? associatedObjectId
        {
            // Zero counts as missing: an id of 0 reads as null, and any other value is passed
            // through.
            get { return _dto.associatedObjectId == 0 ? (ulong?)null : _dto.associatedObjectId; }
        }

        public int? dbid
        {
            get { return _dto.dbid == 0 ? (int?)null : _dto.dbid; }
        }

        public string classId
        {
            get { return _dto.classid; }
        }

        public string Description { get; }

        /// <summary>
        /// ObjectLock always hides node properties. KeyLock with dbid 0 and an empty classid still
        /// shows them, because it is neither a metadata lock nor an exchange event. MetadataLock
        /// with dbid 5 shows them, and MetadataLock with dbid 0 and no classid hides them.
        /// </summary>
        public bool NodePropertiesVisible
        {
            get
            {
                if (_dto.LockType == LockType.ObjectLock) return false;

                return dbid.HasValue || !String.IsNullOrEmpty(classId) ||
                       (_dto.LockType != LockType.MetadataLock && _dto.LockType != LockType.ExchangeEvent);

            }
        }

        public LockType LockType => _dto.LockType;

        public string DiagramName
        {
            get
            {
                // Short type label. Any LockType value without a case here throws
                // ArgumentOutOfRangeException, so a new lock type also needs a case in
                // KeyLockName.
                switch (_dto.LockType)
                {
                    case LockType.PageLock:
                        return DeadlockColumnNames.PageLock;
                    case LockType.RidLock:
                        return DeadlockColumnNames.RidLock;
                    case LockType.KeyLock:
                        return DeadlockColumnNames.KeyLock;
                    case LockType.ExchangeEvent:
                        return DeadlockColumnNames.ExchangeEvent;
                    case LockType.ObjectLock:
                        return DeadlockColumnNames.ObjectLock;
                    case LockType.MetadataLock:
                        return DeadlockColumnNames.MetadataLock;
                    case LockType.ResourceWait:
                        return DeadlockColumnNames.ResourceWait;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }

        }

        public long? FileId
        {
            get { return _dto.fileid == 0 ? (long?)null : _dto.fileid; }
        }

        public ulong? hobtid
        {
            get { return _dto.hobtid == 0 ? (ulong?)null : _dto.hobtid; }
        }

        public string id
        {
            get { return _dto.id; }
        }

        public string indexname
        {
            get { return _dto.indexname; }
        }

        [Display(AutoGenerateField = false)]
        public bool IsVisible
        {
            get { return m_isVisible; }
            set
            {
                m_isVisible = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Checks the raw file and page ids and ignores LockType: fileid 1 with pageid 0 gives
        /// false, and both non-zero gives true.
        /// </summary>
        public bool IsRidLock
        {
            get
            {
                return _dto.fileid != 0 && _dto.pageid != 0;
            }
        }

        public string KeyLockName
        {
            get
            {
                switch (_dto.LockType)
                {
                    case LockType.PageLock:
                        // Join treats a null index name as empty, and Trim then removes the
                        // trailing space: object "T" with no index gives "PageLock-label: T".
                        return $"{DeadlockColumnNames.PageLock}: {String.Join(" ", _dto.objectname, _dto.indexname).Trim()}";
                    case LockType.RidLock:
                        return $"{DeadlockColumnNames.RidLock}: {_dto.objectname}";
                    case LockType.KeyLock:
                        // The dot is always written, so a missing index name leaves the text
                        // ending in "T.".
                        return $"{DeadlockColumnNames.KeyLock}: {_dto.objectname}.{_dto.indexname}";
                    case LockType.ExchangeEvent:
                        return DeadlockColumnNames.ParallelismExchangeEvent;
                    case LockType.ObjectLock:
                        return $"{DeadlockColumnNames.ObjectLock}: {_dto.objectname}";
                    case LockType.MetadataLock:
                        return $"{DeadlockColumnNames.MetadataLock}: {_dto.objectname}";
                    case LockType.ResourceWait:
                        return DeadlockColumnNames.ResourceWait;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
        }

        public string mode
        {
            get { return _dto.mode; }
        }

        public string Name
        {
            get
            {
                // Only the parts that are there are joined: object "Orders" with index "IX_Date"
                // gives "Orders.IX_Date", and with no index it gives "Orders".
                return String.IsNullOrEmpty(indexname) ? objectname : String.Join(".", objectname, indexname);
            }
        }

        public string objectname
        {
            get
            {
                return _dto.objectname;
            }
            set
            {
                // The only write path in this class; the change goes into the wrapped record, so
                // Name, KeyLockName and Properties all see the new name.
                _dto.objectname = value;
            }
        }

        public List<ProcessHolder> Owners
        {
            get { return _owners; }
        }

        public long? PageId
        {
            get
            {
                return _dto.pageid == 0 ? (long?)null : _dto.pageid;
            }
        }

        /// <summary>
        /// Yields five fixed entries on each enumeration and reads the values at that moment, so a
        /// later objectname change appears the next time this is enumerated.
        /// </summary>
        public IEnumerable<DiagramProperty> Properties
        {
            get
            {
                yield return new DiagramProperty { Name = DeadlockColumnNames.Type, Value = "Keylock" };
                yield return new DiagramProperty { Name = DeadlockColumnNames.Id, Value = id };
                yield return new DiagramProperty { Name = DeadlockColumnNames.Mode, Value = mode };
                yield return new DiagramProperty { Name = DeadlockColumnNames.ObjectName, Value = objectname };
                yield return new DiagramProperty { Name = DeadlockColumnNames.IndexName, Value = indexname };
            }
        }

        public List<ProcessHolder> Waiters
        {
            get { return _waiters; }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// CallerMemberName fills in "IsVisible" when this is called from that setter.
        /// </summary>
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
