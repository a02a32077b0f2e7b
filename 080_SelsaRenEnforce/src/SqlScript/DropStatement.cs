/*
 * Reads what a DROP statement removes. The name is the lower-cased object_name text from the name
 * list. The type is one of a fixed set read from drop_list_type, with Unknown for anything else.
 */
using System;
using SelsaRen.Enforce.SqlMetaData;

namespace SelsaRen.Enforce.SqlScript { 
    public sealed class DropStatement: DDLStatement
    {
		public DropStatement(StatementBuilder builder) : base(builder)
		{
		} //ctor

		public string DroppedObjectName => Stick.Text("./object_name_list/object_name").ToLower();

		public DroppedObjectType DroppedObjectType => LazyLoadedDroppedObjectType();

		/// <summary>
		/// Empty, because a DROP has no specific part name of its own.
		/// </summary>
		internal override string el_specific_part_name => "";

		private DroppedObjectType LazyLoadedDroppedObjectType()
		{
			// The text is lower-cased first, so matching ignores case: 'VIEW' gives View, while an
			// unlisted word such as 'schema' falls through to Unknown.
			switch (Stick.Text("./drop_list_type").ToLower())
			{
				case "table":
					return DroppedObjectType.Table;
				case "procedure":
					return DroppedObjectType.Procedure;
				case "function":
					return DroppedObjectType.Function;
				case "view":
					return DroppedObjectType.View;
				case "trigger":
					return DroppedObjectType.Trigger;
				case "index":
					return DroppedObjectType.Index;
				case "type":
					return DroppedObjectType.Type;
			} //switch

			return DroppedObjectType.Unknown;
		} //LazyLoadedDroppedObjectType()
	} //class DropStatement
} //namespace SelsaRen.Enforce.SqlScript
