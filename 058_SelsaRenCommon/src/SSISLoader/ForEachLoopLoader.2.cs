/*
 * Loads ForEach loop containers with the container rules, except that the ForEachEnumerator
 * property becomes a nested child element instead of a scalar value.
 */
using System;

namespace SelsaRen.Common.SsisLoader
{
    /// <summary>
    /// ForEachLoop loader
    /// </summary>
    internal class ForEachLoopLoader : DtsContainerLoader
    {
        public ForEachLoopLoader(SsisVersion version) : base(version)
        {
        }

        /// <summary>
        /// Gets type of ForEachLoop
        /// </summary>
        /// <returns>ForEachLoop type</returns>
        public override Type GetObjectType()
        {
            return SsisLibraryManager.GetInstance(Version).ForEachLoopType;
        }

        #region Protected methods

        protected override void AddProperty(Element element, string propertyName, TypeCode type, object value, object obj, string[] collectionKeys)
        {
            switch (propertyName)
            {
                case "ForEachEnumerator":
                    // A null enumerator adds nothing; if the collection under this name already
                    // holds an element, its first element is refilled rather than a second one
                    // added.
                    AddObjectTypeProperty(element, propertyName, value, collectionKeys);
                    break;
                default:
                    base.AddProperty(element, propertyName, type, value, obj, collectionKeys);
                    break;
            }
        }
        #endregion
    }
}
