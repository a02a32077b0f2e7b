namespace SelsaRen.QueryExecutionPlan.Deadlocks {
    using System;
    using System.Xml.Serialization;
    
    
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class deadlocklistDeadlockProcess {
        
        [System.Xml.Serialization.XmlArrayAttribute("executionStack")]
        [System.Xml.Serialization.XmlArrayItemAttribute("frame", IsNullable=false)]
        public deadlocklistDeadlockProcessFrame[] executionStack { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute("inputbuf")]
        public string inputbuf { get; set; }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string id { get; set; }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int taskpriority { get; set; }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int logused { get; set; }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string waitresource { get; set; }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public long waittime { get; set; }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public long ownerId { get; set; }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public DateTime lasttranstarted { get; set; }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string XDES { get; set; }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string lockMode { get; set; }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string status { get; set; }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int spid { get; set; }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int sbid { get; set; }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int ecid { get; set; }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int priority { get; set; }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public DateTime lastbatchstarted { get; set; }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public DateTime lastbatchcompleted { get; set; }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string clientapp { get; set; }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string hostname { get; set; }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string loginname { get; set; }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string isolationlevel { get; set; }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int currentdb { get; set; }
    }
    
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class deadlocklistDeadlockProcessFrame {
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string procname { get; set; }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int line { get; set; }
        
        [System.Xml.Serialization.XmlTextAttribute()]
        public string Value { get; set; }
    }
    
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class deadlocklistDeadlockKeylockOwner {
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string id { get; set; }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string mode { get; set; }
    }
    
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class deadlocklistDeadlockKeylockWaiter {
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string id { get; set; }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string mode { get; set; }
    }
    
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class victimProcess {
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string id { get; set; }
    }
    
    public class deadlocklistDeadlockKeylock1 : deadlocklistDeadlockKeylock {
        public override LockType LockType => LockType.RidLock;
    }
    
    public class deadlocklistDeadlockKeylock2 : deadlocklistDeadlockKeylock {
        public override LockType LockType => LockType.PageLock;
    }
    
    public class deadlocklistDeadlockKeylock3 : deadlocklistDeadlockKeylock {
        public override LockType LockType => LockType.ExchangeEvent;
    }
    
    public class deadlocklistDeadlockKeylock4 : deadlocklistDeadlockKeylock {
        public override LockType LockType => LockType.ObjectLock;
    }
    
    public class deadlocklistDeadlockKeylock5 : deadlocklistDeadlockKeylock {
        public override LockType LockType => LockType.MetadataLock;
    }
    
    public class deadlocklistDeadlockKeylock6 : deadlocklistDeadlockKeylock {
        public override LockType LockType => LockType.ResourceWait;
    }
}
