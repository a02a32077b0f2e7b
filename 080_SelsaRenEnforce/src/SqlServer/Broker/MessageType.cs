using SelsaRen.Common.Scripting;
using SelsaRen.Enforce.SqlMetaData;

namespace SelsaRen.Enforce.SqlServer.Broker
{
	/// <summary>
	/// Represents a message type in the ServiceBroker
	/// </summary>
	public sealed class MessageType : BrokerObjectBase
	{
		/// <summary>
		/// Wrapped scripter message type; validation and schema lookups read from it.
		/// </summary>
		private readonly Sql2005MessageType scripterMT;
		private ExtendedPropertyCollection extendedProperties;
		private XmlSchemaCollection validationXmlSchemaCollection;
		private string validationXmlSchemaCollectionSchema;

		internal MessageType(Sql2005MessageType mt, ServiceBroker b) : base(b.Server, mt)
		{
			scripterMT = mt;
			Parent = b;
		}

		/// <summary>
		/// Gets the extended properties for the message type
		/// </summary>
		public ExtendedPropertyCollection ExtendedProperties
		{
			get
			{
				// Built once and cached for the life of this message type.
				if (extendedProperties == null)
					extendedProperties = new ExtendedPropertyCollection(scripterMT, this);
				return extendedProperties;
			}
		}

		/// <summary>
		/// Gets the ID of the message type
		/// </summary>
		public int ID => scripterMT.Id;

		/// <summary>
		/// Gets a value indicating whether the message type is a system object
		/// </summary>
		public bool IsSystemObject => scripterMT.IsSystemObject;

		/// <summary>
		/// Gets the key of the object in the collection
		/// </summary>
		internal override string Key => Name;

		/// <summary>
		/// Gets the message type validation scheme
		/// </summary>
		public MessageTypeValidation MessageTypeValidation {
			get {
				// The validation code is upper-cased and trimmed before matching, so "x " and "X"
				// are treated alike.
				switch (scripterMT.Validation.ToUpper().Trim())
				{
				// Code X splits on whether a schema collection is attached: without one it is
				// plain XML, with one it is schema-collection validation.
				case "X":
					return scripterMT.XmlSchemaCollection == null ? MessageTypeValidation.Xml : MessageTypeValidation.XmlSchemaCollection;
				case "E":
					return MessageTypeValidation.Empty;
				// Any other code, including an empty one, reports None.
				default:
					return MessageTypeValidation.None;
				}
			}
		}

		/// <summary>
		/// Gets the owner
		/// </summary>
		public string Owner => scripterMT.Owner;

		/// <summary>
		/// Gets the ServiceBroker that message type belongs to
		/// </summary>
		public ServiceBroker Parent { get; }

		/// <summary>
		/// Gets the parent SqlObject if any, null for top-level objects
		/// </summary>
		protected override RuledObjectBase ParentSqlObject => Parent.Parent;

		/// <summary>
		/// Gets the type of the Sql object
		/// </summary>
		public override SqlObjectTypeScope SqlObjectType => SqlObjectTypeScope.MessageType;

		/// <summary>
		/// Gets the XML schema collection for the message type
		/// </summary>
		public XmlSchemaCollection ValidationXmlSchemaCollection {
			get {
				// Looked up by ID among the database's schema collections; when nothing matches,
				// the field stays null and the search runs again on the next read.
				if (validationXmlSchemaCollection == null && scripterMT.XmlSchemaCollection != null)
				{
					foreach (XmlSchemaCollection collection in Parent.Parent.XmlSchemaCollections)
					{
						if (collection.ID == scripterMT.XmlSchemaCollection.Id)
						{
							validationXmlSchemaCollection = collection;
							break;
						}
					}
				}
				return validationXmlSchemaCollection;
			}
		}

		/// <summary>
		/// Gets the XML schema collection scheme for the message type
		/// </summary>
		public string ValidationXmlSchemaCollectionSchema
		{
			get
			{
				// Follows the same ID search as ValidationXmlSchemaCollection but caches only the
				// schema name; with no attached collection this returns null, not an empty string.
				if (validationXmlSchemaCollectionSchema == null && scripterMT.XmlSchemaCollection != null)
				{
					foreach (XmlSchemaCollection collection in Parent.Parent.XmlSchemaCollections)
					{
						if (collection.ID == scripterMT.XmlSchemaCollection.Id)
						{
							validationXmlSchemaCollectionSchema = collection.Schema;
							break;
						}
					}
				}
				return validationXmlSchemaCollectionSchema;
			}
        }
    }
}
