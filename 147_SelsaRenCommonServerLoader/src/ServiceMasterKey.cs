/*
 * Wraps the SMO service master key for the snapshot model. Once a reader is stored, its Name comes
 * from the snapshot; otherwise it is the fixed text ServiceMasterKey rather than anything read
 * from SMO. FromXml stores the reader and parent id and loads at once only under ForceLoad. ToXml
 * writes Name, State and UserData, then the Urn and Properties as separate entries with this
 * object's UniqId as their parent id.
 */
using System.Xml;
using System.Xml.Schema;
using Microsoft.SqlServer.Management.Smo;
namespace SelsaRen.Common.ServerLoader
{
    public class ServiceMasterKey : SqlObject<Microsoft.SqlServer.Management.Smo.ServiceMasterKey>, ISqlObject
    {
        internal ServiceMasterKey(Microsoft.SqlServer.Management.Smo.ServiceMasterKey OriginalObject, SqlObjectBase Parent) : base(OriginalObject, Parent)
        {
        }

        public ServiceMasterKey() : base()
        {
        }

        public string Name
        {
            get
            {
                if (this.InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<string>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Name", true);
                }
                else
                {
                    // While no reader is set, the wrapped SMO object is never consulted for the
                    // name, so this constant is returned.
                    return "ServiceMasterKey";
                }
            }
        }


        public override void FromXml(SnapReader reader, SnapOptions options, int parentId)
        {
            this.m_reader = reader;
            this.m_parentId = parentId;
            if (options.ForceLoad)
            {
                // Without ForceLoad nothing is read here; the first getter call does the load
                // using the lazy-load template options, not the options given here.
                this.InternalLoad(this.m_reader, options);
            }
        }

        public override void ToXml(XmlWriter w, int parentId, SnapOptions options)
        {
            this.WriteStartElement(w, parentId);
            XmlSerializationHelper.WriteAttributeString(w, "Name", this.GetValueSafe<string>(() => Name));
            XmlSerializationHelper.WriteAttributeString(w, "State", this.GetValueSafe<SQLState>(() => State));
            XmlSerializationHelper.WriteAttributeString(w, "UserData", this.GetValueSafe<object>(() => UserData));
            this.WriteEndElement(w);
            
            if (this.Urn != null) this.Urn.ToXml(w, this.UniqId, options); 
              
            if (this.Properties != null) this.Properties.ToXml(w, this.UniqId, options); 
              
        }

        protected override bool InternalLoad(SnapReader reader, SnapOptions options)
        {
            if (reader == null)
            {
                return false;
            }
            if (!m_loaded) 
            {
                // The flag is set before the reads so the batch runs at most once. With a null
                // reader the method returns false before this point, and nothing is marked loaded.
                m_loaded = true;
                UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Name", true);
                XmlSerializationHelper.GetPropertyCached<SQLState>(reader, this, options, "State", true);
                XmlSerializationHelper.GetPropertyCached<object>(reader, this, options, "UserData", true);
                XmlSerializationHelper.GetPropertyObjectCached<Urn>(reader, this, options, "Urn", null);
                XmlSerializationHelper.GetPropertyObjectCached<SqlPropertyCollection>(reader, this, options, "Properties", () => new SqlPropertyCollection(this, ((Microsoft.SqlServer.Management.Smo.SqlPropertyCollection)null)));
            } 
            return true;
        }
    }
}
