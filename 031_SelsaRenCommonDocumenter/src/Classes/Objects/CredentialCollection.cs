/*
 * Keeps the server's credentials as Credential objects and turns them into a Credentials.htm
 * listing plus one page per credential. ReloadList and ReloadMetadata both set the connection's
 * database name to master, load credential metadata through a Scripting instance and walk
 * script.Credentials. ReloadList only adds missing selection entries and objects, while
 * ReloadMetadata clears the collection and keeps only analyzable credentials with their Id,
 * Identity and scripting object. Documenting reads only the items whose Analyzable flag is set,
 * ordered by name.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using SelsaRen.Common.Documenter.Classes.DbSnapshots;
using SelsaRen.Common.Documenter.Classes.Options;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.MsSQL.Db;
using SelsaRen.Common.Documenter.Classes.Objects.Base;
using SelsaRen.Common.Documenter.Controls.Classes;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Logging;

namespace SelsaRen.Common.Documenter.Classes.Objects
{
    public class CredentialCollection : ServerLevelBaseCollection<Credential>
    {
        #region construction

        public CredentialCollection(Instance server)
            : base(server)
        {
        }

        #endregion

        #region properties

        public override string DocumentingString
        {
            get { return DocCommon.UpdateStrings(Properties.strings.DocumentingCredentials); }
        }

        public override string ReloadingString
        {
            get { return DocCommon.UpdateStrings(Properties.strings.ReloadingCredentials); }
        }

        public override SqlVersion StartCompatibility
        {
            get { return SqlVersion.SqlAzureV12; }
        }

        public override ObjectType Type
        {
            get { return ObjectType.Credential; }
        }

        #endregion

        #region public methods

        /// <summary>
        /// Fills the Credentials.htm template marker by marker and writes each analyzable
        /// credential's own page inside the loop. The listing file is written last, so a cancelled
        /// run writes no listing file in this call.
        /// </summary>
        public override void Documenting(DocOptions options, DocFiles files, StatusReporting status, ChmToc toc,
            ChmIndex index, Glossary glossary)
        {
            Logger.Info(
                String.Format(CultureInfo.InvariantCulture, "Documenting CredentialCollection started"));

            StringBuilder rowList = new StringBuilder();
            StringBuilder result = new StringBuilder(Templates.Instance["Credentials.htm"]);

            result.Replace(@"<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(options));
            result.Replace(@"<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(options));

            //actual objects count
            int analyzable = this.Cast<Credential>().Count(obj => obj.Analyzable);

            //----- Writes item to toc -----
            if (options.ShowEmptyNodes || analyzable != 0)
                toc.Add2ServerToc("Credentials", files.GetServerUrl("Credentials.htm"), 1);

            // The analyzable count drives the TOC node, block choice, progress total and
            // TOTAL_ROWS; e.g. 5 credentials with 3 analyzable give a TOC node, 3 rows and
            // TOTAL_ROWS "3", while 0 analyzable adds the node only when ShowEmptyNodes is set.
            HtmlHelper.SelectBlock(result, @"CREDENTIALS", analyzable == 0);

            // With ShowEmptySections off, an empty list disables the CREDENTIALS block instead of
            // showing it empty.
            if (!options.ShowEmptySections)
                HtmlHelper.DisableBlock(result, @"CREDENTIALS", analyzable == 0);

            //status initialization
            status.InitPartial(analyzable);

            // Uses the same filter as the count, so the number of NextPartial steps matches
            // InitPartial(analyzable); ordering by Name fixes row and TOC order.
            foreach (Credential obj in
                from Credential cred in this
                where cred.Analyzable
                orderby cred.Name
                select cred)
            {
                status.NextPartial(false, SqlDatabaseObject.ObjectName(obj.Name, options.DbOptions.OptionalItems.ShowDefaultOwner));
                // Cancellation is checked after the progress step and before any output for this
                // credential.
                if (status.StopProcess) throw new UserBrokenProcessException();
                rowList.Append(HtmlHelper.MakeRow(HtmlHelper.MakeObjectHref(obj, options.DbOptions.OptionalItems.ShowDefaultOwner)));

                //html navigation
                HtmlFilesRelations.Instance.Enter();

                // Level 2 places each credential under the level-1 Credentials node added before
                // the loop.
                toc.Add2ServerToc(obj.Name, obj.Url, 2);
                obj.Documenting(options, files, index, glossary);

                // Enter and Leave are kept as a pair around each credential's own Documenting
                // call.
                HtmlFilesRelations.Instance.Leave();
            }

            result.Replace(@"<!--ROW_LIST-->", rowList.ToString());
            // TOTAL_ROWS is the analyzable count, not the collection size.
            result.Replace(@"<!--TOTAL_ROWS-->", analyzable.ToString(CultureInfo.CurrentCulture));
            result.Replace(@"<!--HREF_SRVOVERVIEW-->",
                HtmlHelper.MakeOptionalHref("serveroverview.htm", "Server overview", options));

            files.WriteResultFile(
                files.GetServerPath("Credentials.htm"),
                result.ToString(),
                new TopBottomContent(Server.ServerInfo.ServerName,
                    string.Empty, "Credential", string.Empty,
                    string.Empty));

            Logger.Info(String.Format(CultureInfo.InvariantCulture,
                "Documenting CredentialCollection finished successfully."));
        }

        /// <summary>
        /// Syncs the selection list and this collection with the server's credentials without
        /// clearing either: existing selection entries keep their state, new ones start as true,
        /// and a credential whose Key is already present is not added again. No Connect call is
        /// made here, so db.Connection is used as the caller left it.
        /// </summary>
        public override void ReloadList(MsSQLConnection db, SelectionCollection objects)
        {

            #region preparation

            var script = new Scripting.Scripting { UseDecry = true };
            script.FormatProvider.Options.IgnoreANSIOptions = false;
            // Credentials are read with the database name set to master; this changes the caller's
            // db object and is not reset afterwards.
            db.DatabaseInfo.DatabaseName = "master";
            script.Init(db.Connection);
            //loading metadata
            script.Reload(SqlObjClass.Credential);

            #endregion

            #region reload object list

            foreach (Sql2005Credential sqlObj in script.Credentials)
            {
                //Create Credential object.
                var obj = new Credential(Server, sqlObj.Name);

                //try to find key for this object in object list
                var key = new ObjectIdent(obj.Key, obj.Name);

                //if object with this key does not exist in list of objects add new with state ALLOWED
                if (!objects.Objects.ContainsKey(key))
                    objects.Add(key, true);

                //if there not exist object with this key add new object to list of objects
                if (!Contains(obj))
                    Add(obj);
            }

            #endregion;
        }

        public override void ReloadMetadata(MsSQLConnection db, ObjectSelection objects, StatusReporting status)
        {

            Logger.Info(String.Format(CultureInfo.InvariantCulture, "Loading CredentialCollection Metadata started"));
            // Clearing first means that afterwards the collection holds only the credentials found
            // analyzable in this pass.
            Clear();

            #region preparation

            Scripting.Scripting script = new Scripting.Scripting { UseDecry = true };
            script.FormatProvider.Options.IgnoreANSIOptions = false;
            db.DatabaseInfo.DatabaseName = "master";

            //check connection
            try
            {
                // Connect is serialized with other users of DbMutex.Mutex; a failure is only
                // logged, and Init then runs on db.Connection as it stands.
                lock (DbMutex.Mutex)
                    db.Connect();
            }
            catch (Exception exc)
            {
                Logger.Exception(exc);
            }

            script.Init(db.Connection);
            //loading metadata
            script.Reload(SqlObjClass.Credential);

            #endregion

            #region reload metadata

            //status initialization
            status.InitPartial(script.Credentials.Count);

            foreach (Sql2005Credential sqlObj in script.Credentials)
            {
                var obj = new Credential(Server, sqlObj.Name);

                string textFormat = string.Format(CultureInfo.InvariantCulture, Properties.strings.ReloadingObject,
                    SqlDatabaseObject.ObjectName(obj.Name, Server.CommonOptions.DbOptions.OptionalItems.ShowDefaultOwner));
                
                //Update status: next step
                status.NextPartial(true, textFormat);

                //Check if user want to quit
                if (status.StopProcess)
                    throw new UserBrokenProcessException();

                #region add object

                //If object is inside selection it must be updated also
                var analyzable = SqlObject.GetAnalyzable(Server.Objects, obj);

                // Only analyzable credentials get Id, Identity and the scripting object, and only
                // they are added.
                if (analyzable)
                {
                    obj.Id = sqlObj.Id;
                    obj.Identity = sqlObj.Identity;
                    obj.ScriptingObject = sqlObj;
                    Add(obj);
                }

                #endregion

            }

            #endregion

            Logger.Info(String.Format(CultureInfo.InvariantCulture,
                "Loading CredentialCollection Metadata finished successfully."));
        }

        #endregion

        #region private methods

        /// <summary>
        /// Linear scan that matches on Key alone, so two credentials with equal Key count as the
        /// same one.
        /// </summary>
        private bool Contains(Credential credential)
        {
            for (var i = 0; i < Count; i++)
            {
                if (this[i].Key == credential.Key)
                    return true;
            }

            return false;
        }

        #endregion
    }
}
