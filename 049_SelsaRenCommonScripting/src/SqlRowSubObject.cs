/*
 * Represents a trigger or constraint on a row-level object, known only by a type code, an id and
 * its parent's class. Every scripting method returns false without writing, so it never produces
 * create, alter or drop text.
 */
namespace SelsaRen.Common.Scripting
{
	using System;
	using System.IO;
	

	internal class SqlRowSubObject : SqlSubObject
	{
		private string subobjectType = string.Empty;
		[XmlSerializable]
		private string parentType;
		private int id = 0;

		public override string ObjectClassName
		{
			get
			{
				// Example: "TR" gives TRIGGER, and any other code, including the empty default,
				// gives CONSTRAINT. The setter trims values, so a padded "TR " also matches.
				return subobjectType=="TR"?"TRIGGER":"CONSTRAINT";
			}
		}

		[XmlSerializable]
		public string SubobjectType
		{
			get { return subobjectType; }
			set { subobjectType = value.Trim(); }
		}

		internal string ParentType
		{
			// When a Parent is attached, its class name is returned and the setter is ignored.
			// Without one, the stored value is used, or an empty string if none was set.
			get { return Parent==null?parentType??string.Empty:Parent.ObjectClassName; }
			set
			{
				if(Parent==null)
					parentType = value;
			}
		}

		[XmlSerializable]
		public int Id
		{
			get { return id; }
			set { id = value; }
		}

		public override bool ScriptCreate(StreamWriter script)
		{
			return false;
		}

		public override bool ScriptAlter(object anotherObject, StreamWriter script)
		{
			return false;
		}

		public override bool ScriptDrop(StreamWriter script)
		{
			return false;
		}
	}
}
