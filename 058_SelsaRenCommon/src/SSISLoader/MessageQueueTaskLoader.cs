/*
 * Loads a message queue task like any task, but writes its EncryptionAlgo as a nested object
 * element instead of a flat value.
 */
using System;

namespace SelsaRen.Common.SsisLoader
{
    internal class MessageQueueTaskLoader : TaskLoader
    {
        public MessageQueueTaskLoader(SsisVersion version) : base(version)
        {
        }

        public override Type GetObjectType()
        {
            return SsisLibraryManager.GetInstance(Version).MessageQueueTaskType;
        }

        protected override void AddProperty(Element element, string propertyName, TypeCode type, object value, object obj, string[] collectionKeys)
        {
            // EncryptionAlgo is removed from Properties and added again through
            // AddObjectTypeProperty with the caller's collection keys.
            if (propertyName == "EncryptionAlgo")
            {
                element.Properties.Remove(propertyName);
                AddObjectTypeProperty(element, propertyName, value, collectionKeys);
            }
            else
                base.AddProperty(element, propertyName, type, value, obj, collectionKeys);
        }
    }
}
