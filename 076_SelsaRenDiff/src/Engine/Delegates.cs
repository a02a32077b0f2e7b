/*
 * Declares callback signatures, and the nested namespace block places them in
 * SelsaRen.Diff.Engine.Db.CatalogObjects. The internal delegates stay inside this assembly, while
 * the public detectors map a CatalogObject to a DiffItem.
 */
using System.Security;
using SelsaRen.Common.Scripting;
using SelsaRen.Diff.Engine.Db;
using SelsaRen.Diff.Engine.Db.CatalogObjects;

namespace SelsaRen.Diff.Engine {
	namespace Db.CatalogObjects {
		internal delegate void DelegateOnCollectionCheckCancel();
		internal delegate bool DelegateCanCompareObject(IMatchedObject objectToBeCompared);
        public delegate CatalogObjects.DiffItem DelegateOnDetectDifferences(CatalogObject obj);
        public delegate CatalogObjects.DiffItem DelegateOnDetectWarnings(CatalogObject obj);
        internal delegate bool DelegateOnReloadDictionary(SqlObjClass objectClass);
	}
}
