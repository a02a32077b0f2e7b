using SelsaRen.Common;
using SelsaRen.Engine;
using System;
using System.Collections.Concurrent;
using System.Reflection;

namespace SelsaRen.Backup
{
    public class CoreConfig
	{
		public delegate void MessageLoggedEventHandler(LogMessageLevel level, string message);

        public sealed class LoggingConfiguration
        {
            public bool loggingEnabled;
            public string logFolder;
            public string logFileName;
            public uint maximumLogSize;
            public ushort maximumNumberOfLogBackups;
            public bool useInterprocessLogger;
            public string additionalHeaderInfo;
            public bool logStatistics;
            public bool logInBackground;

            static LoggingConfiguration()
            {
                // Touching CoreConfig runs its static constructor, and with it the scan of derived
                // classes, before this settings type is used.
                CoreConfig.ForceStaticInitialization();
            }
        };

		private static readonly Object s_monitor = new Object();
		private static bool s_initialized = false;
		private static LoggingConfiguration s_loggingConfiguration = null;

		private static MessageLoggedEventHandler s_messageLoggedEventHandler = null;

		public static event MessageLoggedEventHandler OnMessageLogged
		{
			add
			{
				using (new Lock(s_monitor))
				{
					// Subscribing after the engine has started throws BackupException;
					// unsubscribing is always allowed.
					ThrowExceptionIfInitialized();

					s_messageLoggedEventHandler = (MessageLoggedEventHandler)Delegate.Combine(s_messageLoggedEventHandler, value);
				}
			}
			remove
			{
				using (new Lock(s_monitor))
				{
					s_messageLoggedEventHandler = (MessageLoggedEventHandler)Delegate.Remove(s_messageLoggedEventHandler, value);
				}
			}
		}

		public static void raise_OnMessageLogged(LogMessageLevel level, string message)
		{
			using (new Lock(s_monitor))
			{
				if (s_messageLoggedEventHandler != null)
				{
					// Handlers run while the lock is held, so subscribing, unsubscribing or
					// configuring on other threads waits until they return.
					s_messageLoggedEventHandler.Invoke(level, message);
				}
			}
		}

        /// <summary>
        /// Returns true if explicit initialization is finished
        /// </summary>
        public static bool Initialized
        {
            get { return s_initialized; }
        }

        internal static void ConfigureLogging(LoggingConfiguration config)
        {
            using (new Lock(s_monitor))
            {
                ThrowExceptionIfInitialized();

                // Until initialization, the last configuration given replaces earlier ones.
                s_loggingConfiguration = config;
            }
        }

        internal static void ThrowExceptionIfInitialized()
        {
            if (s_initialized)
            {
                throw new BackupException("Engine is already initialized for this process.");
            }
        }

        internal static void SignalEngineInitialized()
        {
            using (new Lock(s_monitor))
            {
                ThrowExceptionIfInitialized();

                // Never reset here; a second call throws.
                s_initialized = true;
            }
        }

        internal unsafe static void RaiseOnMessageLogged(_LoggingLevel level, char* message)
        {
            if (s_messageLoggedEventHandler != null)
            {
                // The native text must be null-terminated. The check skips building a string when
                // nobody listens; raise_OnMessageLogged checks again under the lock.
                raise_OnMessageLogged((LogMessageLevel)level, new string(message));
            }
        }

        internal static LoggingConfiguration GetLoggingConfiguration()
        {
            return s_loggingConfiguration;
        }

		internal static bool MessageLoggedHandlerIsSet
		{
			get { return s_messageLoggedEventHandler != null; }
		}

		// This method does nothing but it will cause the CLR to initialize this class (and run its cctor)
		private static void ForceStaticInitialization()
		{
		}

        // Calling this method will force the type initializer of any class that is derived from CoreConfig.
        private static void InitializeInheritingClasses()
        {
            Type[] allTypes;
            Type typeToInitialize;
            Assembly[] assembliesInCurrentDomain = AppDomain.CurrentDomain.GetAssemblies();

            for (int i = 0; i < assembliesInCurrentDomain.Length; i++)
            {
                Assembly assembly = assembliesInCurrentDomain[i];

                // Any exception, such as a type load failure from GetTypes or a throwing
                // initializer, skips the remaining types of that assembly only; the scan continues
                // with the next one.
                try
                {
                    // Get all types in this assembly
                    allTypes = assembly.GetTypes();
                    for (int j = 0; j < allTypes.Length; j++)
                    {
                        // Check if their base type is CoreConfig
                        typeToInitialize = allTypes[j];
                        if (typeToInitialize.IsSubclassOf(typeof(CoreConfig)))
                        {
                            // Class derived from CoreConfig found; initialize it explicitly
                            if (typeToInitialize.TypeInitializer != null)
                            {
                                // Runs the derived class's static constructor once through the
                                // runtime, so its static setup happens without any code
                                // touching that class first.
                                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeToInitialize.TypeHandle);
                            }
                        }
                    }
                }
                catch (Exception) { /* eat it since this function runs during static initialization, not much we can do */ }
            }
        }

        /// <summary>
        /// Runs once per application domain, on first use of CoreConfig.
        /// </summary>
        static CoreConfig()
        {
            InitializeInheritingClasses();
        }
	}
}
