/*
 * Static helpers for two tasks: copying every serializable instance field to and from a
 * SerializationInfo by reflection, and queuing thread-pool work with retries. The private
 * constructor keeps code outside the class from creating instances.
 */
namespace SelsaRen.Backup
{
	using System;
	using System.Reflection;
	using System.Runtime.Serialization;
	using System.Threading;
	using SelsaRen.Common;
	using SelsaRen.Engine;

	public sealed class Utility : IDisposable
    {
		#region Variables

        static private String NA_STRING = "N/A";
		
        #endregion Variables

        #region Serialization Support

        /// <summary>
        /// Stores each field under its own name, which is the name DeserializeAllMembers looks up.
        /// Each member is used as a FieldInfo, which is what GetSerializableMembers returns.
        /// </summary>
        static public void SerializeAllMembers(Object @object, SerializationInfo info, StreamingContext context)
        {
            MemberInfo[] members = FormatterServices.GetSerializableMembers(@object.GetType(), context);
            for (int i = 0; i < members.Length; i++)
            {
                MemberInfo member = members[i];
                info.AddValue(member.Name, ((member as FieldInfo).GetValue(@object)));
            }
        }

        static public void DeserializeAllMembers(Object @object, SerializationInfo info, StreamingContext context)
        {
            MemberInfo[] members = FormatterServices.GetSerializableMembers(@object.GetType(), context);
            for (int i = 0; i < members.Length; i++)
            {
                MemberInfo member = members[i];
                // Each value is read back as the field's declared type and then written through
                // reflection.
                object memberValue = info.GetValue(member.Name, (member as FieldInfo).FieldType);

                (member as FieldInfo).SetValue(@object, memberValue);
            }
        }
        
        #endregion Serialization Support

        #region ThreadPool.UnsafeQueueUserWorkItem() which can fail

        /// <exception cref="BackupException">if failed</exception>
        static public void ThreadPoolUnsafeQueueUserWorkItemWithRetry(WaitCallback callback, Object state)
        {
            uint attempts = 0;

            // One immediate try, then up to 1000 retries 1 ms apart. For example, a failed first
            // try followed by success on the third retry sleeps about 3 ms. If the 1000th retry
            // fails, the next pass sleeps once more and throws BackupException.
            if (!ThreadPool.UnsafeQueueUserWorkItem(callback, state))
            {
                // let's give some time to ThreadPool.UnsafeQueueUserWorkItem() to do its job
                while (true)
                {
                    Thread.Sleep(1);
                    attempts++;

                    if (attempts <= 1000)
                    {
                        if (!ThreadPool.UnsafeQueueUserWorkItem(callback, state))
                        {
                            continue;
                        }

                        break;
                    }

                    throw new BackupException("ThreadPool.UnsafeQueueUserWorkItem() has failed too many times (2).");
                }
            }
        }
		
		#endregion ThreadPool.UnsafeQueueUserWorkItem() which can fail

        Utility()
        {
        }
		
		#region Dispose Pattern Implementation

        protected void Dispose(bool disposing)
        {
        }

        public void Dispose()
        {
            Dispose(true);

            // This statement notifies the garbage collector to not call the finalizer method on an object that is already destructed
            GC.SuppressFinalize(this);
        }
		
		#endregion Dispose Pattern Implementation
    }
}
