/*
 * Wraps a SQL Server Agent operator from SMO so its settings can be read either from the live SMO
 * object or from a saved XML snapshot, and written back out as XML. Every property getter first
 * calls InternalLoad. When a SnapReader has been supplied through FromXml, InternalLoad reads all
 * the snapshot values into the cache once, and the getter returns the cached value. With no
 * reader, the getter falls back to the wrapped SMO operator through GetProperty. ToXml writes the
 * values from those same getters, so it works the same way whether the object came from a server
 * or from a snapshot.
 */
using System;
using System.Collections.Specialized;
using SMO = Microsoft.SqlServer.Management.Smo.Agent;
using System.Xml;
using System.Xml.Schema;

namespace SelsaRen.Common.ServerLoader
{
    /// <summary>
    /// Operator values have two sources, chosen per call by whether m_reader is set; every public
    /// getter below uses the same if/else shape.
    /// </summary>
    public class Operator : SqlScriptableObject<SMO.Operator>, ISqlScriptableObject
    {
		/// <summary>
		/// Used when wrapping a live SMO operator; m_reader stays null, so getters take the
		/// GetProperty branch until FromXml supplies a reader.
		/// </summary>
		internal Operator(SMO.Operator OriginalObject, SqlObjectBase Parent)
		    : base(OriginalObject, Parent)
        { }

		/// <summary>
		/// Builds an instance with no wrapped SMO operator; its getters only take the cached branch
		/// once FromXml has supplied a reader.
		/// </summary>
		public Operator()
		{
		}

		public System.String CategoryName
	    {		    
			// Example: after FromXml(reader, options with ForceLoad false, 5), the first read of
			// CategoryName calls InternalLoad, which loads every value once and returns true, so
			// the cached value is returned. Without a reader, InternalLoad returns false and the
			// value comes from the SMO operator's CategoryName.
			get
		    {			  
				// The lazy-load template options are passed here, not the options given to
				// FromXml, so a load set off by a getter always uses the template.
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return XmlSerializationHelper.GetPropertyCached<System.String>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "CategoryName", true);
				}
				else
				{
					return GetProperty( x=>x.CategoryName);
				}
		    }
		}        
		public System.String EmailAddress
	    {		    
			get
		    {			  
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return XmlSerializationHelper.GetPropertyCached<System.String>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "EmailAddress", true);
				}
				else
				{
					return GetProperty( x=>x.EmailAddress);
				}
		    }
		}        
		/// <summary>
		/// Value types such as Boolean, Int32, DateTime, TimeSpan and WeekDays use the same generic
		/// cache call, typed by the argument, as the string properties.
		/// </summary>
		public System.Boolean Enabled
	    {		    
			get
		    {			  
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return XmlSerializationHelper.GetPropertyCached<System.Boolean>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Enabled", true);
				}
				else
				{
					return GetProperty( x=>x.Enabled);
				}
		    }
		}        
		public System.Int32 ID
	    {		    
			get
		    {			  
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
		public System.DateTime LastEmailDate
	    {		    
			get
		    {			  
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return XmlSerializationHelper.GetPropertyCached<System.DateTime>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "LastEmailDate", true);
				}
				else
				{
					return GetProperty( x=>x.LastEmailDate);
				}
		    }
		}        
		public System.DateTime LastNetSendDate
	    {		    
			get
		    {			  
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return XmlSerializationHelper.GetPropertyCached<System.DateTime>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "LastNetSendDate", true);
				}
				else
				{
					return GetProperty( x=>x.LastNetSendDate);
				}
		    }
		}        
		public System.DateTime LastPagerDate
	    {		    
			get
		    {			  
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return XmlSerializationHelper.GetPropertyCached<System.DateTime>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "LastPagerDate", true);
				}
				else
				{
					return GetProperty( x=>x.LastPagerDate);
				}
		    }
		}        
		/// <summary>
		/// Overrides the base Name so that ToString and the Name attribute in ToXml follow the same
		/// snapshot-or-SMO choice as the other properties.
		/// </summary>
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
		public System.String NetSendAddress
	    {		    
			get
		    {			  
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return XmlSerializationHelper.GetPropertyCached<System.String>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "NetSendAddress", true);
				}
				else
				{
					return GetProperty( x=>x.NetSendAddress);
				}
		    }
		}        
		public System.String PagerAddress
	    {		    
			get
		    {			  
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return XmlSerializationHelper.GetPropertyCached<System.String>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "PagerAddress", true);
				}
				else
				{
					return GetProperty( x=>x.PagerAddress);
				}
		    }
		}        
		/// <summary>
		/// PagerDays is the SMO WeekDays enum type, cached under that type rather than as an
		/// integer.
		/// </summary>
		public SMO.WeekDays PagerDays
	    {		    
			get
		    {			  
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return XmlSerializationHelper.GetPropertyCached<SMO.WeekDays>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "PagerDays", true);
				}
				else
				{
					return GetProperty(x => x.PagerDays);
				}
		    }
		}        
		public System.TimeSpan SaturdayPagerEndTime
	    {		    
			get
		    {			  
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return XmlSerializationHelper.GetPropertyCached<System.TimeSpan>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "SaturdayPagerEndTime", true);
				}
				else
				{
					return GetProperty( x=>x.SaturdayPagerEndTime);
				}
		    }
		}        
		public System.TimeSpan SaturdayPagerStartTime
	    {		    
			get
		    {			  
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return XmlSerializationHelper.GetPropertyCached<System.TimeSpan>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "SaturdayPagerStartTime", true);
				}
				else
				{
					return GetProperty( x=>x.SaturdayPagerStartTime);
				}
		    }
		}        
		public System.TimeSpan SundayPagerEndTime
	    {		    
			get
		    {			  
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return XmlSerializationHelper.GetPropertyCached<System.TimeSpan>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "SundayPagerEndTime", true);
				}
				else
				{
					return GetProperty( x=>x.SundayPagerEndTime);
				}
		    }
		}        
		public System.TimeSpan SundayPagerStartTime
	    {		    
			get
		    {			  
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return XmlSerializationHelper.GetPropertyCached<System.TimeSpan>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "SundayPagerStartTime", true);
				}
				else
				{
					return GetProperty( x=>x.SundayPagerStartTime);
				}
		    }
		}        
		public System.TimeSpan WeekdayPagerEndTime
	    {		    
			get
		    {			  
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return XmlSerializationHelper.GetPropertyCached<System.TimeSpan>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "WeekdayPagerEndTime", true);
				}
				else
				{
					return GetProperty( x=>x.WeekdayPagerEndTime);
				}
		    }
		}        
		public System.TimeSpan WeekdayPagerStartTime
	    {		    
			get
		    {			  
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return XmlSerializationHelper.GetPropertyCached<System.TimeSpan>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "WeekdayPagerStartTime", true);
				}
				else
				{
					return GetProperty( x=>x.WeekdayPagerStartTime);
				}
		    }
		} 

		/// <summary>
		/// Both overloads hand off to the base GenerateScript; the no-argument form is the one
		/// ToXml uses when options.IncludeScript is set.
		/// </summary>
		public StringCollection Script()
		{
			return GenerateScript();
		}

		public StringCollection Script(ScriptGeneratorOptions Options)
		{
			return GenerateScript(Options);
		}

		/// <summary>
		/// Only stores the reader and parent id; nothing is read unless ForceLoad is set, otherwise
		/// the first property access does the load.
		/// </summary>
		public override void FromXml(SnapReader reader, SnapOptions options, int parentId)
		{
			m_reader = reader;
			m_parentId = parentId;

			if (options.ForceLoad)
			{
				// The caller's options are used only on this eager path; a later getter-driven
				// load uses the lazy template instead.
				InternalLoad(m_reader, options);
			}
		}
        
		/// <summary>
		/// Goes through the Name getter, so it can set off a snapshot load or an SMO read.
		/// </summary>
		public override String ToString()
		{
			return Name;
		}        

		/// <summary>
		/// Writes this operator as one element whose attributes are the property values, each
		/// obtained through GetValueSafe, and then writes the optional script, the Urn and the
		/// property collection after the element closes.
		/// </summary>
		public override void ToXml(XmlWriter w, Int32 parentId, SnapOptions options)
		{
			 WriteStartElement(w, parentId);
			
			// The attribute names match the keys InternalLoad reads with GetPropertyCached, so
			// what is written here can be read back by the same names.
			XmlSerializationHelper.WriteAttributeString(w, "CategoryName", GetValueSafe(() => CategoryName));			  	   
			XmlSerializationHelper.WriteAttributeString(w, "EmailAddress", GetValueSafe(() => EmailAddress));			  	   
			XmlSerializationHelper.WriteAttributeString(w, "Enabled", GetValueSafe(() => Enabled));			  	   
			XmlSerializationHelper.WriteAttributeString(w, "ID", GetValueSafe(() => ID));			  	   
			XmlSerializationHelper.WriteAttributeString(w, "LastEmailDate", GetValueSafe(() => LastEmailDate));			  	   
			XmlSerializationHelper.WriteAttributeString(w, "LastNetSendDate", GetValueSafe(() => LastNetSendDate));			  	   
			XmlSerializationHelper.WriteAttributeString(w, "LastPagerDate", GetValueSafe(() => LastPagerDate));			  	   
			XmlSerializationHelper.WriteAttributeString(w, "NetSendAddress", GetValueSafe(() => NetSendAddress));			  	   
			XmlSerializationHelper.WriteAttributeString(w, "PagerAddress", GetValueSafe(() => PagerAddress));			  	   
			XmlSerializationHelper.WriteAttributeString(w, "PagerDays", GetValueSafe(() => PagerDays));			  	   
			XmlSerializationHelper.WriteAttributeString(w, "SaturdayPagerEndTime", GetValueSafe(() => SaturdayPagerEndTime));			  	   
			XmlSerializationHelper.WriteAttributeString(w, "SaturdayPagerStartTime", GetValueSafe(() => SaturdayPagerStartTime));			  	   
			XmlSerializationHelper.WriteAttributeString(w, "SundayPagerEndTime", GetValueSafe(() => SundayPagerEndTime));			  	   
			XmlSerializationHelper.WriteAttributeString(w, "SundayPagerStartTime", GetValueSafe(() => SundayPagerStartTime));			  	   
			XmlSerializationHelper.WriteAttributeString(w, "WeekdayPagerEndTime", GetValueSafe(() => WeekdayPagerEndTime));			  	   
			XmlSerializationHelper.WriteAttributeString(w, "WeekdayPagerStartTime", GetValueSafe(() => WeekdayPagerStartTime));			  	   
			XmlSerializationHelper.WriteAttributeString(w, "Name", GetValueSafe(() => Name));			  	   
			// State and UserData are not declared in this class; they come from the base and are
			// saved beside the operator's own values.
			XmlSerializationHelper.WriteAttributeString(w, "State", GetValueSafe(() => State));			  	   
			XmlSerializationHelper.WriteAttributeString(w, "UserData", GetValueSafe(() => UserData));			  	              			
			
			WriteEndElement(w);
			 
			// Scripting runs only on request; the script lines are written as a string collection
			// named AxScript and tied to this object by UniqId.
			if (options.IncludeScript)
			{
				XmlSerializationHelper.ToXmlStringCollection(w, Script(), "AxScript", UniqId);
			}

			// Urn and Properties are written after WriteEndElement and carry UniqId as their
			// parent id; the null-conditional calls skip either one when it is absent.
			Urn?.ToXml(w, UniqId, options);
			Properties?.ToXml(w, UniqId, options);
		}

		/// <summary>
		/// Returns false only when there is no reader, which tells getters to use the SMO object;
		/// for any non-null reader it returns true, whether or not it loaded anything on this call.
		/// </summary>
		protected override bool InternalLoad(SnapReader reader, SnapOptions options)
		{
			if (reader == null)
            {
				return false;
            }

			if (!m_loaded)
			{
				// The flag is set before any value is read, so later calls, including the ones
				// every getter makes, skip the reads; it also stays set if a read below throws.
				m_loaded = true;

				// UniqId is read first and assigned, because ToXml uses it as the parent id for
				// the script, Urn and Properties records.
				UniqId = XmlSerializationHelper.GetPropertyCached<Int32>(reader, this, options, "UniqId", false);				
				
				 // These reads discard their results; they are made only to fill the cache that
				 // the getters later read by the same keys.
				 XmlSerializationHelper.GetPropertyCached<System.String>(reader, this, options, "CategoryName", true);				  
				 XmlSerializationHelper.GetPropertyCached<System.String>(reader, this, options, "EmailAddress", true);				  
				 XmlSerializationHelper.GetPropertyCached<System.Boolean>(reader, this, options, "Enabled", true);				  
				 XmlSerializationHelper.GetPropertyCached<System.Int32>(reader, this, options, "ID", true);				  
				 XmlSerializationHelper.GetPropertyCached<System.DateTime>(reader, this, options, "LastEmailDate", true);				  
				 XmlSerializationHelper.GetPropertyCached<System.DateTime>(reader, this, options, "LastNetSendDate", true);				  
				 XmlSerializationHelper.GetPropertyCached<System.DateTime>(reader, this, options, "LastPagerDate", true);				  
				 XmlSerializationHelper.GetPropertyCached<System.String>(reader, this, options, "NetSendAddress", true);				  
				 XmlSerializationHelper.GetPropertyCached<System.String>(reader, this, options, "PagerAddress", true);				  
				 XmlSerializationHelper.GetPropertyCached<SMO.WeekDays>(reader, this, options, "PagerDays", true);				  
				 XmlSerializationHelper.GetPropertyCached<System.TimeSpan>(reader, this, options, "SaturdayPagerEndTime", true);				  
				 XmlSerializationHelper.GetPropertyCached<System.TimeSpan>(reader, this, options, "SaturdayPagerStartTime", true);				  
				 XmlSerializationHelper.GetPropertyCached<System.TimeSpan>(reader, this, options, "SundayPagerEndTime", true);				  
				 XmlSerializationHelper.GetPropertyCached<System.TimeSpan>(reader, this, options, "SundayPagerStartTime", true);				  
				 XmlSerializationHelper.GetPropertyCached<System.TimeSpan>(reader, this, options, "WeekdayPagerEndTime", true);				  
				 XmlSerializationHelper.GetPropertyCached<System.TimeSpan>(reader, this, options, "WeekdayPagerStartTime", true);				  
				 XmlSerializationHelper.GetPropertyCached<System.String>(reader, this, options, "Name", true);				  
				 XmlSerializationHelper.GetPropertyCached<SQLState>(reader, this, options, "State", true);				  
				 XmlSerializationHelper.GetPropertyCached<object>(reader, this, options, "UserData", true);				  
				
				// Urn is loaded with no factory, while Properties below gets a factory that builds
				// an empty SqlPropertyCollection owned by this object.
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
