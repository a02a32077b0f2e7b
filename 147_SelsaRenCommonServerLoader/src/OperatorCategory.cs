/*
 * Wraps a SQL Server Agent operator category from SMO in the same way as the operator wrapper,
 * with only ID and Name as its own values. Each getter reads from a snapshot cache when FromXml
 * has given a reader, and from the SMO object when it has not. ToXml writes those values along
 * with the base State and UserData, then the optional script, the Urn and the properties.
 */
using System;
using System.Collections.Specialized;
using SMO = Microsoft.SqlServer.Management.Smo.Agent;
using System.Xml;
using System.Xml.Schema;

namespace SelsaRen.Common.ServerLoader
{
    /// <summary>
    /// Follows the same two-source pattern as Operator, with a much shorter list of cached keys.
    /// </summary>
    public class OperatorCategory : SqlScriptableObject<SMO.OperatorCategory>, ISqlScriptableObject
    {
		internal OperatorCategory(SMO.OperatorCategory OriginalObject, SqlObjectBase Parent)
		    : base(OriginalObject, Parent)
        { }

		public OperatorCategory()
		{
		}

		public System.Int32 ID
	    {		    
			get
		    {			  
				// A non-null reader makes InternalLoad return true and fill the cache on first
				// use; a null reader sends the call to the wrapped SMO category.
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return XmlSerializationHelper.GetPropertyCached<System.Int32>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ID", true);
				}
				else
				{
					return GetProperty( x=>x.ID);
				}
		    }
		}        
		public override System.String Name
	    {		    
			get
		    {			  
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return XmlSerializationHelper.GetPropertyCached<System.String>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Name", true);
				}
				else
				{
					return GetProperty( x=>x.Name);
				}
		    }
		} 

		public StringCollection Script()
		{
			return GenerateScript();
		}

		public StringCollection Script(ScriptGeneratorOptions Options)
		{
			return GenerateScript(Options);
		}

		/// <summary>
		/// Stores the reader and parent id; values are loaded now only when options.ForceLoad is
		/// set, otherwise on the first getter call.
		/// </summary>
		public override void FromXml(SnapReader reader, SnapOptions options, int parentId)
		{
			m_reader = reader;
			m_parentId = parentId;

			if (options.ForceLoad)
			{
				InternalLoad(m_reader, options);
			}
		}
        
		public override String ToString()
		{
			return Name;
		}        

		/// <summary>
		/// Writes ID, Name, State and UserData as attributes under the keys InternalLoad reads,
		/// then the script, Urn and Properties after the element closes, keyed by UniqId.
		/// </summary>
		public override void ToXml(XmlWriter w, Int32 parentId, SnapOptions options)
		{
			 WriteStartElement(w, parentId);
			
			XmlSerializationHelper.WriteAttributeString(w, "ID", GetValueSafe(() => ID));			  	   
			XmlSerializationHelper.WriteAttributeString(w, "Name", GetValueSafe(() => Name));			  	   
			XmlSerializationHelper.WriteAttributeString(w, "State", GetValueSafe(() => State));			  	   
			XmlSerializationHelper.WriteAttributeString(w, "UserData", GetValueSafe(() => UserData));			  	              			
			
			WriteEndElement(w);
			 
			if (options.IncludeScript)
			{
				XmlSerializationHelper.ToXmlStringCollection(w, Script(), "AxScript", UniqId);
			}

			Urn?.ToXml(w, UniqId, options);
			Properties?.ToXml(w, UniqId, options);
		}

		/// <summary>
		/// The flag is set before loading, so each object reads its snapshot at most once; UniqId
		/// is assigned first because ToXml uses it as the parent id for the child records.
		/// </summary>
		protected override bool InternalLoad(SnapReader reader, SnapOptions options)
		{
			if (reader == null)
            {
				return false;
            }

			if (!m_loaded)
			{
				m_loaded = true;

				UniqId = XmlSerializationHelper.GetPropertyCached<Int32>(reader, this, options, "UniqId", false);				
				
				 XmlSerializationHelper.GetPropertyCached<System.Int32>(reader, this, options, "ID", true);				  
				 XmlSerializationHelper.GetPropertyCached<System.String>(reader, this, options, "Name", true);				  
				 XmlSerializationHelper.GetPropertyCached<SQLState>(reader, this, options, "State", true);				  
				 XmlSerializationHelper.GetPropertyCached<object>(reader, this, options, "UserData", true);				  
				
				XmlSerializationHelper.GetPropertyObjectCached<Urn>(reader, this, options, "Urn", null);

				XmlSerializationHelper.GetPropertyObjectCached<SqlPropertyCollection>(
					reader, this,
					options, "Properties",
					() => new SqlPropertyCollection(this, null));
			}

			return true;
		} 
   }    
}
