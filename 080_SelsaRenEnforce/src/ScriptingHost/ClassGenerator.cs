using System;
using System.CodeDom;
using System.Collections.Specialized;

namespace SelsaRen.Enforce.ScriptingHost
{
	/// <summary>
	/// Builds one class named ClassName in the namespace of BaseType, derived from it, with a
	/// constructor that hands ConstructorArgs to the base constructor, and one interface method
	/// whose body is MethodBody (source text of the script language).
	/// </summary>
	internal abstract class ClassGenerator
	{
		public Type BaseType { get; set; }
		public string ClassName { get; set; }
		public object[] ConstructorArgs { get; set; }
		public string MethodBody { get; set; }
		public StringCollection ImportedNamespaces { get; set; }

		protected abstract Type InterfaceType { get; }
		protected abstract CodeMemberMethod CreateMethod();

		public CodeCompileUnit GenerateSource()
		{
			CodeCompileUnit cu = new CodeCompileUnit();
			CodeNamespace ns = new CodeNamespace(BaseType.Namespace);
			cu.Namespaces.Add(ns);
			foreach (string n in SourceGenerator.ImportedNamespaces)
				ns.Imports.Add(new CodeNamespaceImport(n));
			if (ImportedNamespaces != null)
			{
				foreach (string n in ImportedNamespaces)
					ns.Imports.Add(new CodeNamespaceImport(n));
			}

			CodeTypeDeclaration cls = new CodeTypeDeclaration(ClassName);
			cls.Attributes = MemberAttributes.Public;
			cls.BaseTypes.Add(new CodeTypeReference(BaseType));
			cls.BaseTypes.Add(new CodeTypeReference(InterfaceType));
			ns.Types.Add(cls);

			CodeConstructor ctor = new CodeConstructor();
			ctor.Attributes = MemberAttributes.Public;
			object[] args = ConstructorArgs ?? new object[0];
			for (int i = 0; i < args.Length; i++)
			{
				string name = "_p" + i;
				ctor.Parameters.Add(new CodeParameterDeclarationExpression(args[i].GetType(), name));
				ctor.BaseConstructorArgs.Add(new CodeArgumentReferenceExpression(name));
			}
			cls.Members.Add(ctor);

			CodeMemberMethod method = CreateMethod();
			method.PrivateImplementationType = new CodeTypeReference(InterfaceType);
			method.Statements.Add(new CodeSnippetStatement(MethodBody));
			cls.Members.Add(method);
			return cu;
		}
	}

	internal class ExecutorGenerator : ClassGenerator
	{
		protected override Type InterfaceType
		{
			get { return typeof(IExecutor); }
		}

		protected override CodeMemberMethod CreateMethod()
		{
			CodeMemberMethod method = new CodeMemberMethod();
			method.Name = "Execute";
			method.ReturnType = new CodeTypeReference(typeof(void));
			return method;
		}
	}

	internal class EvaluatorGenerator : ClassGenerator
	{
		protected override Type InterfaceType
		{
			get { return typeof(IEvaluator); }
		}

		protected override CodeMemberMethod CreateMethod()
		{
			CodeMemberMethod method = new CodeMemberMethod();
			method.Name = "Evaluate";
			method.ReturnType = new CodeTypeReference(typeof(object));
			return method;
		}
	}
}
