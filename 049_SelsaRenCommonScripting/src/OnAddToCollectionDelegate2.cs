/*
 * A callback that receives the object being added and an XmlReader and returns an object.
 */
using System.Xml;

namespace SelsaRen.Common.Scripting 
{
	public delegate object OnAddToCollectionDelegate2(object objectToAdd, XmlReader xmlReader);
}
