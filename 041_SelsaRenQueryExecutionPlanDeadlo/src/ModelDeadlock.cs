namespace SelsaRen.QueryExecutionPlan.Deadlocks {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute("deadlock", Namespace="", IsNullable=false)]
    public class deadlocklistDeadlock {
        
        private deadlocklistDeadlockProcess[] processlistField;
        
        private deadlocklistDeadlockKeylock[] resourcelistField;
        
        private string victimField;
        
        [System.Xml.Serialization.XmlArrayAttribute("process-list")]
        [System.Xml.Serialization.XmlArrayItemAttribute("process", IsNullable=false)]
        public deadlocklistDeadlockProcess[] processlist {
            get {
                return this.processlistField;
            }
            set {
                this.processlistField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute("resource-list")]
        [System.Xml.Serialization.XmlArrayItemAttribute("keylock", typeof(deadlocklistDeadlockKeylock), IsNullable=false)]
        [System.Xml.Serialization.XmlArrayItemAttribute("ridlock", typeof(deadlocklistDeadlockKeylock1), IsNullable=false)]
        [System.Xml.Serialization.XmlArrayItemAttribute("pagelock", typeof(deadlocklistDeadlockKeylock2), IsNullable=false)]
        [System.Xml.Serialization.XmlArrayItemAttribute("exchangeEvent", typeof(deadlocklistDeadlockKeylock3), IsNullable=false)]
        [System.Xml.Serialization.XmlArrayItemAttribute("objectlock", typeof(deadlocklistDeadlockKeylock4), IsNullable=false)]
        [System.Xml.Serialization.XmlArrayItemAttribute("metadatalock", typeof(deadlocklistDeadlockKeylock5), IsNullable=false)]
        [System.Xml.Serialization.XmlArrayItemAttribute("resourceWait", typeof(deadlocklistDeadlockKeylock6), IsNullable = false)]
        public deadlocklistDeadlockKeylock[] resourcelist {
            get {
                return this.resourcelistField;
            }
            set {
                this.resourcelistField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string victim {
            get {
                return this.victimField;
            }
            set {
                this.victimField = value;
            }
        }

        [XmlArray("victim-list")]
        [XmlArrayItem("victimProcess", IsNullable = false)]
        public victimProcess [] Victim { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class deadlocklistDeadlockKeylock {
        
        private ulong associatedObjectIdField;
        
        private int dbidField;
        
        private ulong hobtidField;
        
        private string idField;
        
        private string indexnameField;
        
        private string modeField;
        
        private string objectnameField;
        
        private deadlocklistDeadlockKeylockOwner[] ownerlistField;
        
        private deadlocklistDeadlockKeylockWaiter[] waiterlistField;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public ulong associatedObjectId {
            get {
                return this.associatedObjectIdField;
            }
            set {
                this.associatedObjectIdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int dbid {
            get {
                return this.dbidField;
            }
            set {
                this.dbidField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public long fileid { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string classid { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public ulong hobtid {
            get {
                return this.hobtidField;
            }
            set {
                this.hobtidField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public long nodeId { get; set; }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string indexname {
            get {
                return this.indexnameField;
            }
            set {
                this.indexnameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string mode {
            get {
                return this.modeField;
            }
            set {
                this.modeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string objectname {
            get {
                return this.objectnameField;
            }
            set {
                this.objectnameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute("owner-list")]
        [System.Xml.Serialization.XmlArrayItemAttribute("owner", IsNullable=false)]
        public deadlocklistDeadlockKeylockOwner[] ownerlist {
            get {
                return this.ownerlistField;
            }
            set {
                this.ownerlistField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public long pageid { get; set; }

        [System.Xml.Serialization.XmlArrayAttribute("waiter-list")]
        [System.Xml.Serialization.XmlArrayItemAttribute("waiter", IsNullable=false)]
        public deadlocklistDeadlockKeylockWaiter[] waiterlist {
            get {
                return this.waiterlistField;
            }
            set {
                this.waiterlistField = value;
            }
        }

        public virtual LockType LockType => LockType.KeyLock;
    }
}
