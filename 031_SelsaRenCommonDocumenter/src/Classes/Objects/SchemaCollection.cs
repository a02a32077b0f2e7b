/*
 * Documents the list of schemas and supplies shared loading logic for collections of
 * scripting-backed objects. SchemaCollection.Documenting walks the analyzable schemas ordered by
 * owner and name. For each one it writes the schema's own page through Schema.Documenting, adds a
 * row to the Schemas.htm list page and adds a TOC entry, reporting progress with a cancel check.
 * ScriptingBaseCollection maps scripting objects to documenter wrappers by object class in
 * GetObject. Its two reload methods clear the collection and refill it from the database's
 * scripting collection for the class matching Type.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using SelsaRen.Common.Documenter.Classes.DbSnapshots;
using SelsaRen.Common.Documenter.Classes.Options;
using SelsaRen.Common.Logging;
using SelsaRen.Common.MsSQL.Db;
using SelsaRen.Common.Scripting;
using strings = SelsaRen.Common.Documenter.Properties.strings;
using SelsaRen.Common.Documenter.Controls.Classes;
using ScriptingSqlObject = SelsaRen.Common.Scripting.SqlObject;

namespace SelsaRen.Common.Documenter.Classes.Objects
{
    public class SchemaCollection : ScriptingBaseCollection<Schema>
    {
        public SchemaCollection(BaseDocDatabase db)
            : base(db)
        {
        }

        public override string DocumentingString => DocCommon.UpdateStrings(strings.DocumentingSchemas);

        /// <summary>
        /// All three grouping flags are false, matching the PageBy methods below, which return
        /// empty strings.
        /// </summary>
        public override bool GroupedByFg => false;

        public override bool GroupedByPs => false;

        public override bool IsSchemaBased => false;

        public override string ReloadingString => DocCommon.UpdateStrings(strings.ReloadingSchemas);

        public override SqlVersion StartCompatibility => SqlVersion.SqlAzureV12;

        public override ObjectType Type => ObjectType.Schema;

        public override void Documenting(DocOptions options, DocFiles files, StatusReporting status, ChmToc toc, ChmIndex index, Glossary glossary)
        {
            Logger.Info("Documenting SchemaCollection started.");
            string tocHref;
            var rows = string.Empty;
            var i = 0;
            var content = new StringBuilder(Templates.Instance["Schemas.htm"]);

            // Counts only analyzable schemas, the same filter the loop uses, so the progress steps
            // match the NextPartial calls. With 5 schemas of which 3 are analyzable,
            // InitPartial(3) is followed by 3 steps.
            int total = (from Schema schema in this where schema.Analyzable select schema).Count();
            status.InitPartial(total);
            // Sorting by Owner then Name fixes the order of both the list rows and the TOC
            // entries.
            foreach (Schema t in from Schema s1 in this orderby s1.Owner, s1.Name select s1)
            {
                // The as-cast can yield null, which the owner check below allows for.
                var sch = t.Obj as Sql2005Schema;

                if (t.Analyzable)
                {
                    status.NextPartial(false, SqlDatabaseObject.ObjectName(t.Name, options.DbOptions.OptionalItems.ShowDefaultOwner));
                    // Cancellation is checked once per analyzable schema, after its progress step
                    // and before any output for it. Throwing here leaves Schemas.htm unwritten.
                    if (status.StopProcess)
                    {
                        throw new UserBrokenProcessException();
                    }
                    // Each row has three cells: a link to the schema page, the owner link or an
                    // empty cell, and the extended property. The same row HTML is later handed to
                    // the TOC entry.
                    tocHref = "<TR>\n";
                    tocHref += HtmlHelper.TableCell(HtmlHelper.MakeObjectHref(t, options.DbOptions.OptionalItems.ShowDefaultOwner, SqlDatabaseObject.ObjectName(t.Name, options.DbOptions.OptionalItems.ShowDefaultOwner)));
                    if (sch != null && sch.OwningPrincipal != null)
                    {
                        tocHref += HtmlHelper.TableCell(HtmlHelper.MakeObjectHrefByScriptingObject(sch.OwningPrincipal, Database, options.DbOptions.OptionalItems.ShowDefaultOwner));
                    }
                    else
                    {
                        tocHref += HtmlHelper.TableCell(string.Empty);
                    }
                    // Uses the one-argument overload; the schema page itself also passes its
                    // ExtendedProperties option state.
                    var extProp = t.GetExtPropSqlObject(options.DbOptions.ExtPropName);
                    tocHref += HtmlHelper.TableCell(extProp);
                    tocHref += "</TR>\n";
                    rows += tocHref;
                    // Enter and Leave bracket each schema's page generation; Leave is not reached
                    // if Documenting throws.
                    HtmlFilesRelations.Instance.Enter();
                    t.Documenting(options, files, index, glossary);
                    HtmlFilesRelations.Instance.Leave();
                    toc.AddObject(t.Name, t.Path, string.Empty, string.Empty, string.Empty, ObjectType.Schema, tocHref);
                    // i counts the documented schemas and becomes TOTAL_ROWS; because it uses the
                    // same filter, it ends equal to total.
                    i++;
                }
            }

            content.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(options));
            content.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(options));
            content.Replace("<!--HREF_USERS-->", HtmlHelper.MakeOptionalHref("users.htm", "Users", options));
            content.Replace("<!--HREF_ROLES-->", HtmlHelper.MakeOptionalHref("roles.htm", "Roles", options));
            content.Replace("<!--HREF_DBOVERVIEW-->", HtmlHelper.MakeOptionalHref("dboverview.htm", "Database overview", options));
            // The TOC root is created only after all schema entries have been added to the TOC.
            toc.MakeRoot("Schemas", "2005Schemas", files.GetDbUrl("Schemas.htm"), ObjectType.Schema);
            content.Replace("<!--ROW_LIST-->", rows);
            content.Replace("<!--TOTAL_ROWS-->", i.ToString(CultureInfo.CurrentCulture));
            // SelectBlock receives the empty state. When ShowEmptySections is off, an empty list
            // also disables the whole SCHEMAS block.
            HtmlHelper.SelectBlock(content, "SCHEMAS", i == 0);

            if (!options.ShowEmptySections)
            {
                HtmlHelper.DisableBlock(content, "SCHEMAS", i == 0);
            }

            var header = new TopBottomContent(Database.DatabaseInfo.ServerName, Database.DatabaseInfo.DatabaseName, SqlObjectUtil.GetObjectTypeString(ObjectType.Schema), string.Empty, string.Empty);
            files.WriteResultFile(files.GetDbPath("Schemas.htm"), content.ToString(), header);
            Logger.Info("Documenting SchemaCollection finished successfully.");
        }

        public override string PageByFileGroup(ChmTocNode tree, string owner, DocOptions options, DocFiles files)
        {
            // Returns an empty page, consistent with GroupedByFg being false.
            return string.Empty;
        }

        public override string PageByOwner(ChmTocNode tree, string owner, DocOptions options, DocFiles files)
        {
            return string.Empty;
        }

        public override string PageByPartitionScheme(ChmTocNode tree, string owner, DocOptions options, DocFiles files)
        {
            return string.Empty;
        }
    }

    /// <summary>
    /// Base for collections whose items are built from scripting objects. Subclasses supply the
    /// grouping flags and grouped pages, and their Type selects which scripting class the reload
    /// methods load.
    /// </summary>
    public abstract class ScriptingBaseCollection<TBaseObject> :BaseCollection<TBaseObject>, IGroupedCollection
        where TBaseObject : SqlDatabaseObject
    {
        public abstract bool GroupedByFg { get; }
        public abstract bool GroupedByPs { get; }

        public abstract bool IsSchemaBased { get; }

        public abstract string PageByFileGroup(ChmTocNode tree, string owner, DocOptions options, DocFiles files);
        public abstract string PageByOwner(ChmTocNode tree, string owner, DocOptions options, DocFiles files);
        public abstract string PageByPartitionScheme(ChmTocNode tree, string owner, DocOptions options, DocFiles files);

        protected ScriptingBaseCollection(BaseDocDatabase database)
        {
            Database = database;
        }

        protected BaseDocDatabase Database { get; }

        /// <summary>
        /// Maps a scripting object class to its wrapper type. AppRole and Role both yield Role;
        /// Credential, and any class without a case, returns null.
        /// </summary>
        public SqlDatabaseObject GetObject(ScriptingSqlObject obj)
        {
            SqlDatabaseObject newObject = null;
            switch (obj.ObjectClass)
            {
                case SqlObjClass.Function:
                    newObject = new Function(Database, obj);
                    break;
                case SqlObjClass.Table:
                    newObject = new Table(Database, obj);
                    break;
                case SqlObjClass.View:
                    newObject = new View(Database, obj);
                    break;
                case SqlObjClass.Procedure:
                    newObject = new Procedure(Database, obj);
                    break;
                case SqlObjClass.DataType:
                    newObject = new DataType(Database, obj);
                    break;
                case SqlObjClass.Rule:
                    newObject = new Rule(Database, obj);
                    break;
                case SqlObjClass.Default:
                    newObject = new Default(Database, obj);
                    break;
                case SqlObjClass.Trigger:
                    newObject = new Trigger(Database, obj);
                    break;
                case SqlObjClass.User:
                    newObject = new User(Database, obj);
                    break;

                case SqlObjClass.DDLTrigger:
                    newObject = new DdlTrigger(Database, obj);
                    break;
                case SqlObjClass.Assembly:
                    newObject = new Assembly(Database, obj);
                    break;
                case SqlObjClass.Synonym:
                    newObject = new Synonym(Database, obj);
                    break;
                case SqlObjClass.AppRole:
                case SqlObjClass.Role:
                    newObject = new Role(Database, obj);
                    break;
                case SqlObjClass.Queue:
                    newObject = new Queue(Database, obj);
                    break;
                case SqlObjClass.Service:
                    newObject = new Service(Database, obj);
                    break;
                case SqlObjClass.Credential:
                    break;
                case SqlObjClass.Contract:
                    newObject = new Contract(Database, obj);
                    break;
                case SqlObjClass.MessageType:
                    newObject = new MessageType(Database, obj);
                    break;
                case SqlObjClass.Route:
                    newObject = new Route(Database, obj);
                    break;
                case SqlObjClass.XmlSchemaCollection:
                    newObject = new XmlSchemas(Database, obj);
                    break;
                case SqlObjClass.PartitionFunction:
                    newObject = new PartitionFunction(Database, obj);
                    break;
                case SqlObjClass.PartitionScheme:
                    newObject = new PartitionScheme(Database, obj);
                    break;
                case SqlObjClass.FulltextCatalog:
                    newObject = new FullTextCatalog(Database, obj);
                    break;
                case SqlObjClass.EventNotification:
                    newObject = new EventNotification(Database, obj);
                    break;
                case SqlObjClass.RemoteServiceBinding:
                    newObject = new RemoteServiceBinding(Database, obj);
                    break;
                case SqlObjClass.FulltextStopList:
                    newObject = new FullTextStopList(Database, obj);
                    break;
                case SqlObjClass.Schema:
                    newObject = new Schema(Database, obj);
                    break;
                case SqlObjClass.SearchPropertyList:
                    newObject = new SearchPropertyList(Database, obj);
                    break;
                case SqlObjClass.Sequence:
                    newObject = new Sequence(Database, obj);
                    break;
                case SqlObjClass.Certificate:
                    newObject=new Certificate(Database, obj);
                    break;
                case SqlObjClass.SymmetricKey:
                    newObject=new SymmetricKey(Database, obj);
                    break;
                case SqlObjClass.AsymmetricKey:
                    newObject=new AsymmetricKey(Database, obj);
                    break;
            }
            return newObject;
        }

        /// <summary>
        /// Clears the collection and refills it with every scripting object of this collection's
        /// class, without any analyzable filter. Each object's ident is added to the selection as
        /// true only when it is absent, so an existing entry keeps its value.
        /// </summary>
        public override void ReloadList(MsSQLConnection db, SelectionCollection objects)
        {
            Clear();

            var scriptingClass = SqlObjectUtil.GetScriptingClassByObjectType(Type);

            foreach (ScriptingSqlObject o in Database.DbScripting.GetCollectionByObjectClass(scriptingClass))
            {
                SqlDatabaseObject addObj = GetObject(o);

                var key = new ObjectIdent(addObj.Key, addObj.Name, addObj.Owner);

                if (!objects.Objects.ContainsKey(key))
                {
                    objects.Add(key, true);
                }

                // The cast throws InvalidCastException unless the wrapper built by GetObject is a
                // TBaseObject for this collection.
                Add((TBaseObject)addObj);
            }
        }

        /// <summary>
        /// Unlike ReloadList, objects are first de-duplicated by Key in a SortedList, keeping the
        /// first one seen. They are then wrapped and added in key order.
        /// </summary>
        public override void ReloadMetadata(MsSQLConnection db, ObjectSelection objects, StatusReporting status)
        {
            Clear();

            var sortedObjects = new SortedList<string, ScriptingSqlObject>();

            var scriptingClass = SqlObjectUtil.GetScriptingClassByObjectType(Type);

            foreach (ScriptingSqlObject o in Database.DbScripting.GetCollectionByObjectClass(scriptingClass))
            {
                if (!sortedObjects.ContainsKey(o.Key))
                {
                    sortedObjects.Add(o.Key, o);
                }
            }

            foreach (ScriptingSqlObject o in sortedObjects.Values)
            {
                SqlDatabaseObject addObj = GetObject(o);
                // Only objects that pass the selection's analyzable check are added.
                if (SqlObject.GetAnalyzable(objects, addObj))
                {
                    // In a differential snapshot, only objects marked differential are kept;
                    // otherwise every analyzable object is. Example: with IsDiffSnapshot true and
                    // IsDifferential false, the object is skipped.
                    if (!(DocCommon.IsDiffSnapshot && !o.IsDifferential))
                    {
                        Add((TBaseObject)addObj);
                    }
                }
            }
        }
    }
}
