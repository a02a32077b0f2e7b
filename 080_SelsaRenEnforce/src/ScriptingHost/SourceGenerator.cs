/*
 * Builds a CodeDOM compile unit for a plain script. The unit holds a class Host in namespace
 * SelsaRen.ScriptHost, with a read-only field and a constructor parameter for each named object.
 * It also holds a public Run method whose body is the script text inserted as is. ScriptHost
 * compiles the unit and creates the class by ClassName, passing the objects in constructor order.
 */
using System;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.IO;

namespace SelsaRen.Enforce.ScriptingHost
{
	internal class SourceGenerator
	{
		public const string RootNamespace = "SelsaRen.ScriptHost";
		public const string ScriptClassName = "Host";

        internal static readonly string[] ImportedNamespaces = {
            "System",
            "System.Collections",
            "System.Collections.Generic",
            "System.Collections.Specialized",
            "System.Xml",
            "System.Text",
            "System.Text.RegularExpressions",
            "System.IO",
            "System.Linq",
            "System.Data",
            "Microsoft.Data.SqlClient",
            "System.Diagnostics"
        };

		readonly CodeDomProvider provider;
		CodeTypeDeclaration codeClass;
		string scriptFileName = "Script";

		#region Constructors

		public SourceGenerator(CodeDomProvider provider)
		{
			this.provider = provider;
		}

		#endregion

		#region Public Propeties

		/// <summary>
		/// The full name ScriptHost uses to find the compiled class: "SelsaRen.ScriptHost.Host".
		/// </summary>
		public static string ClassName
		{
			get { return RootNamespace + "." + ScriptClassName; }
		}

		#endregion

		#region Methods

		public CodeCompileUnit GenerateSource(string scriptText, CodeObjectCollection objects, Type returnType)
		{
			CodeCompileUnit cu = new CodeCompileUnit();
			CodeNamespace ns = new CodeNamespace(RootNamespace);

			cu.Namespaces.Add(ns);

            foreach (var ns1 in ImportedNamespaces) ns.Imports.Add(new CodeNamespaceImport(ns1));

            codeClass = new CodeTypeDeclaration(ScriptClassName);
			ns.Types.Add(codeClass);

			#region Constructor

			CodeConstructor ctor = new CodeConstructor();
			ctor.Attributes = MemberAttributes.Public;
			codeClass.Members.Add(ctor);

			int i = 0;
			// Example: a key "db" holding a DataSet yields the C# field "readonly
			// System.Data.DataSet db;", the parameter _p0 and the statement this.db = _p0. The
			// next key gets _p1.
			foreach (string key in objects.Keys)
			{
				Type t = objects[key].GetType();
				// The object's namespace is imported so the script can refer to its type by short
				// name.
				ns.Imports.Add(new CodeNamespaceImport(t.Namespace));
				string typeName = t.FullName;

				// create a read-only field for the object
				codeClass.Members.Add(CreateField(key, provider.GetTypeOutput(new CodeTypeReference(t))));

				// declare a constructor parameter to initialize the read-only object field
				string constructorParameterName = string.Format("_p{0}", i);
				ctor.Parameters.Add(new CodeParameterDeclarationExpression(typeName, constructorParameterName));
				ctor.Statements.Add(
					new CodeAssignStatement(
					new CodeFieldReferenceExpression(new CodeThisReferenceExpression(), key),
					new CodeSnippetExpression(constructorParameterName)
					));
				i++;
			}

			#endregion


			#region Method "Run"

			CodeMemberMethod method = new CodeMemberMethod();
			method.Attributes = MemberAttributes.Public;
			method.Name = "Run";

			// typeof(void) yields a System.Void return, so nothing is returned. A null return type
			// leaves CodeDOM's default of void.
			if (null != returnType)
			{
				method.ReturnType = new CodeTypeReference(returnType.FullName);
			}

			CodeSnippetStatement st = new CodeSnippetStatement(scriptText);
			st.LinePragma = new CodeLinePragma(Path.ChangeExtension(scriptFileName, provider.FileExtension), 1);
			method.Statements.Add(st);
			codeClass.Members.Add(method);

			#endregion

			return cu;
		}

		/// <summary>
		/// Field declarations are written as raw snippets in each language's own syntax. Any
		/// provider other than C# or VB throws NotSupportedException.
		/// </summary>
		private CodeTypeMember CreateField(string fieldName, string type)
		{
			string raw;
			if (provider is Microsoft.CSharp.CSharpCodeProvider)
			{
				raw = "readonly {0} {1};";
			}
			else if (provider is Microsoft.VisualBasic.VBCodeProvider)
			{
                raw = "Private ReadOnly Dim {1} As {0}";
            }
			else
			{
				throw new NotSupportedException(string.Format("CodeDOM provider {0} is not supported.", provider.GetType()));
			}
			return new CodeSnippetTypeMember(string.Format(raw, type, fieldName));
		}

		#endregion
	}
}
