/*
 * Base for framework objects that each check whether a database object exists and queue scripts to
 * create it. Callers run IsObjectCreated first, which sets ObjectCreated from the CommandText
 * check, then Execute, which queues the scripts from ExtractObjectScript only when the object is
 * missing. The queue s_scripts is static and shared by all instances. Scripts accumulate across
 * objects until one calls Execute(true), which runs the whole batch at once.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using SelsaRen.Common.Db;
using SelsaRen.Common.SC;
using SelsaRen.SourceControl.SC;
using SelsaRen.SourceControlTool.ObjectModels;
// ReSharper disable HeuristicUnreachableCode

namespace SelsaRen.SourceControlTool.Framework
{

    internal abstract class FrameworkObjectBase : IFrameworkObject, IExecuteScript
    {
        protected IFrameworkStorageInfo Info;
        protected string FailedScript;

        protected const string DATABASEREPO = "DatabaseRepository";
        protected const string EXTENDEDPROPERTY = "ADD_EXTENDED_PROP_DATABASE";


        public abstract string CommandText { get; }
        protected abstract bool ObjectCreated { get; set; }
        static readonly List<string> s_scripts = new List<string>();

        protected abstract Dictionary<string, string> ExtractObjectScript();



        protected internal FrameworkObjectBase(IFrameworkStorageInfo info, ISqlDataContext context)
        {
            Info = info;
            SqlDataContext = context;
            CmdHelper = new HelperScripts(Info);
            // Constructing any framework object discards scripts still queued by other instances.
            s_scripts.Clear();
            PopulateDataTable = new PopulateNullObject();
        }


        public virtual IPopulateData PopulateDataTable { get; set; }

        public string Script => FailedScript;

        public virtual bool UseTransaction => true;


        public sbyte OrderOfExecution { get; protected internal set; }

        protected internal ISqlDataContext SqlDataContext { get; }

        public HelperScripts CmdHelper { get; }



        public void Execute(bool execute)
        {
            if (ObjectCreated)
            {
                ExecuteScripts(execute);
                return;
            }

            var temp = ExtractObjectScript();

            if (temp == null)
            {
                s_scripts.Clear();
                Info.AbortLinking();
            }

            foreach (var s in temp)
            {
                if (string.IsNullOrEmpty(s.Key))
                {
                    Info.AbortLinking();
                }

                s_scripts.Add(s.Value);
            }

            ExecuteScripts(execute);

        }



        private void ExecuteScripts(bool execute)
        {
            if (execute)
            {
                // Copied and cleared before running, so the queue is already empty if the batch
                // throws.
                List<string> toExecute = new List<string>(s_scripts);
                s_scripts.Clear();
                SqlDataContext.ExecuteNonQuery(toExecute, UseTransaction);
            }
        }


        public virtual bool IsObjectCreated()
        {
            try
            {
                // The HelperScripts checks select -1 for a missing object; an existing one returns
                // no row, ExecuteScalar gives null and Convert.ToInt32 turns it into 0, so 0
                // counts as created.
                int i = Convert.ToInt32(SqlDataContext.ExecuteScalar(CommandText));
                ObjectCreated = i >= 0;
            }
            catch (SqlException x)
            {
                LogHelper.LogException("IsObjectCreated failed: ", x);
                Info.AbortLinking();
            }

            return ObjectCreated;

        }



    }
}
