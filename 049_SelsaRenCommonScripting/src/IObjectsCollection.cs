using System;
using System.Collections;
using System.IO;

namespace SelsaRen.Common.Scripting
{
	public interface IObjectsCollection : ICollection, IScriptableObject, IXmlSerializable
	{
		string Caption { get; set; }
		bool Contains(object key);
		void Add(object key, object value);
		void Clear();
		void Remove(object key);
		object this[object key] { get; set; }
		event OnAddToCollectionDelegate2 OnAddToCollection2;
		IDictionary AsIDictionary { get; }
		ICollection AsICollection { get; }
		bool ScriptCreate(StreamWriter script, Predicate<IScriptableObject> condition);
		bool ScriptDrop(StreamWriter script, Predicate<IScriptableObject> condition);
	}
}
