/*
 * Turns an object explorer object into a slash-separated context path, such as
 * Server[@Name='srv']/Database[@Name='db']. BuildContext first recurses up to the root, and then
 * AppendToContext adds each level's segment as the calls return. The delimiters are the constants
 * from NodeContextParser, so the parser can split the string back into segments. Only server,
 * database, schema and stored procedure object types are handled, and any other type throws
 * NotImplementedException.
 */
using System;
using System.Collections.Generic;
using SelsaRen.UnitTest.Interfaces;
using SelsaRen.UnitTest.Interfaces.ObjectsExplorer;
using SelsaRen.UnitTest.Objects;

namespace SelsaRen.UnitTest.Ssms.ContextParser
{
    public class NodeContextBuilder
    {
        public static string BuildContext(IObjectExplorerProvider provider, IObject obj)
        {
            // A null object gives an empty string, so the object at the top, which has no parent,
            // becomes the first segment with no leading splitter.
            if (obj == null)
                return string.Empty;
            
            string parentContext = null;

            if (obj.Parent != null)
            {
                // A TestObject skips its direct parent and hangs under its test class's database.
                // The test class name goes into the object's own segment as a Schema property.
                if (obj is TestObject)
                    parentContext = BuildContext(provider, ((TestObject)obj).TestClass.Database);
                else 
                    parentContext = BuildContext(provider, obj.Parent);
            }

            return AppendToContext(provider, parentContext, obj);
        }

        private static string AppendToContext(IObjectExplorerProvider provider, string parentContext, IObject obj)
        {
            string objectContext;

            switch (obj.ObjectType)
            {
                case ObjectType.Server:
                case ObjectType.Database:
                case ObjectType.Schema:
                case ObjectType.StoredProcedure:
                    objectContext = CreateSimpleContext(provider, obj);
                    break;
                default:
                    throw new NotImplementedException();
            }

            if (string.IsNullOrEmpty(parentContext))
                return objectContext;

            return string.Format("{0}{1}{2}", parentContext, NodeContextParser.CONTEXT_SPLITTER, objectContext);
        }

        private static string CreateSimpleContext(IObjectExplorerProvider provider, IObject obj)
        {
            string contextValue;

            switch (obj.ObjectType)
            {
                case ObjectType.Server:
                    contextValue = AppendContextProperties(provider, "Server", obj);
                    break;
                case ObjectType.Database:
                    contextValue = AppendContextProperties(provider, "Database", obj);
                    break;
                case ObjectType.Schema:
                    contextValue = AppendContextProperties(provider, "Schema", obj);
                    break;
                case ObjectType.StoredProcedure:
                    contextValue = AppendContextProperties(provider, "StoredProcedure", obj);
                    break;
                default:
                    throw new NotImplementedException();
            }

            return contextValue;
        }

        private static string AppendContextProperties(IObjectExplorerProvider provider, string contextName, IObject obj)
        {
            List<string> properties = new List<string>();
            string name;

            // Server names are resolved through the provider's ResolveFullServerName, and every
            // other object uses its Name as it is.
            if (obj is ServerObject)
                name = provider.ResolveFullServerName(obj.Name);
            else
                name = obj.Name;

            properties.Add(CreateProperty("Name", name));

            if (obj is TestObject)
                properties.Add(CreateProperty("Schema", ((TestObject) obj).TestClass.Name));

            // Several properties are joined with ' and ', so a segment can end in [@Name='t' and
            // @Schema='c']. The parser's property loop steps over that connecting word.
            return string.Format("{0}{1}{2}{3}", contextName, 
                NodeContextParser.PROPERTIES_START, 
                string.Join(" and ", properties), 
                NodeContextParser.PROPERTIES_END);
        }

        private static string CreateProperty(string name, string value)
        {
            return string.Format("{2}{0}{3}'{1}'", name, value, 
                NodeContextParser.PROPERTY_NAME_PREFIX,NodeContextParser.PROPERTY_VALUE_SPLITTER);
        }
    }
}
