/*
 * Compiles user script text in memory with CodeDOM, then runs it or returns an instance of it. For
 * plain scripts, objects registered with AddCodeObject become fields and constructor arguments of
 * a generated class, and that class's Run method is invoked by reflection. The compiler parameters
 * for this path are cached, and they are rebuilt after objects are added or the language changes.
 * For evaluators and executors, a generator derives a class from a given base type, which is
 * compiled with fresh parameters that reference that type's assembly. Compile failures raise
 * CompilerErrorException, and exceptions thrown by script code raise ScriptRuntimeException.
 */
using System;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.IO;
using System.Collections.Specialized;
using System.Reflection;
using System.Resources;
using System.Text;
using SelsaRen.Enforce.Engine.Properties;

namespace SelsaRen.Enforce.ScriptingHost
{
    public class ScriptHost
    {
		#region Fields

		/// <summary>
		/// These separate library directories in the C# /lib option and the VB /libpath option.
		/// </summary>
		const char CSharpSeparator = ',';
		const char VBSeparator = ';';
		/// <summary>
		/// Named objects exposed to plain scripts. Their enumeration order fixes both the generated
		/// constructor's parameter order and the order of the arguments passed to it.
		/// </summary>
		readonly CodeObjectCollection codeObjects;
		/// <summary>
		/// Null until it is first needed, and reset to null by the Language setter.
		/// </summary>
		CompilerParameters compilerParameters;
		ScriptLanguage language;
		/// <summary>
		/// Set by AddCodeObject so that the next GetCompilerParameters call rebuilds the cached
		/// parameters.
		/// </summary>
		bool updateCompilerParameters;

		#endregion

		#region Constructors

		public ScriptHost()
			: this(ScriptLanguage.CSharp)
		{ }

		public ScriptHost(ScriptLanguage language)
		{
			this.language = language;
			codeObjects = new CodeObjectCollection();
			updateCompilerParameters = false;
		}

		#endregion

		#region Private Methods

		/// <summary>
		/// Base parameters for both paths: an in-memory library without debug information that
		/// references the entries of ReferencedAssemblies as they are at the time of the call.
		/// </summary>
		CompilerParameters CreateCompilerParameters()
		{
			CompilerParameters compParams = new CompilerParameters();
			compParams.GenerateExecutable = false;
			compParams.GenerateInMemory = true;
			compParams.IncludeDebugInformation = false;

			foreach (string referenced in ReferencedAssemblies)
			{
				compParams.ReferencedAssemblies.Add(referenced);
			}
			return compParams;
		}

		CompilerParameters GetCompilerParameters()
		{
			// Rebuilds only when nothing is cached or the dirty flag is set; otherwise it returns
			// the same object on every call.
			if (compilerParameters == null || updateCompilerParameters)
			{
				compilerParameters = CreateCompilerParameters();
				// With no code objects, the parameters carry only ReferencedAssemblies and no
				// extra compiler options.
				if (codeObjects.Count > 0)
				{
					StringBuilder options = new StringBuilder();

					int i = 0;
					int last = codeObjects.Count - 1;
					char separator = CSharpSeparator;

					switch (language)
					{
						case ScriptLanguage.CSharp:
                            options.Append(" /optimize /langversion:" + Resources.CSharpVersion + " /lib:");
							separator = CSharpSeparator;
							break;
						case ScriptLanguage.VB:
							options.Append(" /libpath:");
							separator = VBSeparator;
							break;
						default:
							break;
					}

					// For locations A and B, C# gives ' /optimize /langversion:V /lib:"A","B"' and
					// VB gives ' /libpath:"A";"B"'. Comparing i with last keeps a separator off
					// the end.
					foreach (string location in codeObjects.AssemblyLocations)
					{
						options.AppendFormat("\"{0}\"", location);
						if (i < last)
						{
							options.Append(separator);
						}
						++i;
					}

					compilerParameters.CompilerOptions += options.ToString();
					// The code objects' referenced assemblies are added so the compiler can
					// resolve the types the generated class names.
					foreach (string assembly in codeObjects.ReferencedAssemblies)
					{
						compilerParameters.ReferencedAssemblies.Add(assembly);
					}
				}
				// Cleared only after a rebuild, so a later AddCodeObject marks the cache dirty
				// again.
				updateCompilerParameters = false;
			}
			return compilerParameters;
		}

		/// <summary>
		/// Built fresh on each call, not cached, and independent of the code objects. The base
		/// type's assembly directory is added as a library path, and that assembly plus this one
		/// are referenced, so the generated subclass compiles against the base type.
		/// </summary>
		CompilerParameters GetCompilerParameters(Type type)
		{
			CompilerParameters compParams = CreateCompilerParameters();
			StringBuilder options = new StringBuilder();

			Assembly thisAssembly = Assembly.GetAssembly(GetType());

			// Any other language value adds no options.
			switch (language)
			{
				case ScriptLanguage.CSharp:
                    options.Append(" /optimize /langversion:" + Resources.CSharpVersion + " /lib:");
					options.AppendFormat("\"{0}\"", Path.GetDirectoryName(type.Assembly.Location));
					break;
				case ScriptLanguage.VB:
					options.Append(" /libpath:");
					options.AppendFormat("\"{0}\"", Path.GetDirectoryName(type.Assembly.Location));
					break;
			}


			compParams.CompilerOptions += options.ToString();
			compParams.ReferencedAssemblies.Add("System.dll");
		    compParams.ReferencedAssemblies.Add("System.Core.dll");
			compParams.ReferencedAssemblies.Add("System.Xml.dll");
			compParams.ReferencedAssemblies.Add("System.Data.dll");
			compParams.ReferencedAssemblies.Add("Microsoft.Data.SqlClient.dll");
			compParams.ReferencedAssemblies.Add(thisAssembly.Location);
			compParams.ReferencedAssemblies.Add(type.Assembly.Location);
			return compParams;
		}

		/// <summary>
		/// Compiles the script with the given return type and creates the Host class. It throws
		/// CompilerErrorException when the compiler returns a nonzero value.
		/// </summary>
		object CreateInstance(string script, Type returnValue)
		{
			CompilerResults compRes = Compile(script, returnValue);

			if (compRes.NativeCompilerReturnValue != 0)
				throw new CompilerErrorException(compRes.Errors);

			Assembly asm = compRes.CompiledAssembly;
			// The arguments follow the enumeration order of codeObjects, which must match the
			// parameter order that SourceGenerator declares from the same collection.
			object[] args = new object[codeObjects.Count];
			int k = 0;
			foreach (string p in codeObjects)
			{
				args[k++] = codeObjects[p];
			}

			// dynamically instantiate the script class
			return asm.CreateInstance(
				SourceGenerator.ClassName,
				true, // ignoreCase
				BindingFlags.Default, // bindingAttrs
				null, // binder
				args,
				null, // culture
				null  // activationAttributes
				);
		}

		#endregion

		#region Public Properties

		public ScriptLanguage Language
		{
			get { return language; }
			set
			{
				// Changing the language drops the cached parameters, because the options differ by
				// language. Setting the same value keeps the cache.
				if (language != value)
				{
					compilerParameters = null;
					language = value;
				}
			}
		}

		/// <summary>
		/// Read each time parameters are built. For plain scripts, edits made after caching take
		/// effect at the next rebuild.
		/// </summary>
		public StringCollection ReferencedAssemblies { get; } = new StringCollection();
	    /// <summary>
	    /// Passed to the evaluator and executor generators. Plain scripts use SourceGenerator's
	    /// fixed list instead.
	    /// </summary>
	    public StringCollection ImportedNamespaces { get; } = new StringCollection();

	    #endregion

		#region Public Methods

		/// <summary>
		/// Marks the cached parameters dirty so that the object's assembly locations and references
		/// are included at the next compile.
		/// </summary>
		public void AddCodeObject(string name, object objValue)
		{
			codeObjects.Add(name, objValue);
			updateCompilerParameters = true;
		}

		/// <summary>
		/// Compiles a script whose Run returns nothing. The results are returned even when they
		/// hold errors, so callers must check them.
		/// </summary>
		public CompilerResults Compile(string scriptText)
		{
			Compiler pp = new Compiler(language);
			SourceGenerator source = new SourceGenerator(pp.Provider);
			CodeCompileUnit cu = source.GenerateSource(scriptText, codeObjects, typeof(void));
			return pp.Compile(GetCompilerParameters(), cu);
		}

		public CompilerResults Compile(string scriptText, Type returnType)
		{
			Compiler pp = new Compiler(language);
			SourceGenerator source = new SourceGenerator(pp.Provider);
			CodeCompileUnit cu = source.GenerateSource(scriptText, codeObjects, returnType);
			return pp.Compile(GetCompilerParameters(), cu);
		}

		/// <summary>
		/// Same steps as CreateEvaluator, but it returns the CompilerResults without checking for
		/// errors or creating an instance.
		/// </summary>
		public CompilerResults CompileEvaluator(string className, Type baseClassType, string methodBody, params object[] args)
		{
			EvaluatorGenerator gen = new EvaluatorGenerator();
			gen.BaseType = baseClassType;
			gen.ClassName = className;
			gen.ConstructorArgs = args;
			gen.MethodBody = methodBody;
		    gen.ImportedNamespaces = ImportedNamespaces;

			CodeCompileUnit cu = gen.GenerateSource();
			CompilerParameters paras = GetCompilerParameters(baseClassType);
			Compiler pp = new Compiler(language);
			return pp.Compile(paras, cu);
		}

		/// <summary>
		/// Executor counterpart of CompileEvaluator, also without checking errors.
		/// </summary>
		public CompilerResults CompileExecutor(string className, Type baseClassType, string methodBody, params object[] args)
		{
			ExecutorGenerator gen = new ExecutorGenerator();
			gen.BaseType = baseClassType;
			gen.ClassName = className;
			gen.ConstructorArgs = args;
			gen.MethodBody = methodBody;
		    gen.ImportedNamespaces = ImportedNamespaces;

			CodeCompileUnit cu = gen.GenerateSource();
			Compiler pp = new Compiler(language);
			CompilerParameters paras = GetCompilerParameters(baseClassType);
			return pp.Compile(paras, cu);
		}

		/// <summary>
		/// Generates a subclass of baseClassType named className with methodBody as its method
		/// body, compiles it, and constructs it. The class is looked up as baseClassType's
		/// namespace plus className, ignoring case.
		/// </summary>
		public IEvaluator CreateEvaluator(string className, Type baseClassType, string methodBody, params object[] args)
		{
			EvaluatorGenerator gen = new EvaluatorGenerator();
			gen.BaseType = baseClassType;
			gen.ClassName = className;
			gen.ConstructorArgs = args;
			gen.MethodBody = methodBody;
			gen.ImportedNamespaces = ImportedNamespaces;

			CodeCompileUnit cu = gen.GenerateSource();
			CompilerParameters paras = GetCompilerParameters(baseClassType);
			Compiler pp = new Compiler(language);

			CompilerResults compRes = pp.Compile(paras, cu);

			if (compRes.NativeCompilerReturnValue != 0) // error(s)
				throw new CompilerErrorException(compRes.Errors);

			// The same args given to the generator are passed to the constructor.
			return (IEvaluator)compRes.CompiledAssembly.CreateInstance(baseClassType.Namespace + "." + className, true, BindingFlags.Default, null, args, null, null);
		}

		/// <summary>
		/// Executor counterpart of CreateEvaluator, with the same lookup and error handling.
		/// </summary>
		public IExecutor CreateExecutor(string className, Type baseClassType, string methodBody, params object[] args)
		{
			ExecutorGenerator gen = new ExecutorGenerator();
			gen.BaseType = baseClassType;
			gen.ClassName = className;
			gen.ConstructorArgs = args;
			gen.MethodBody = methodBody;
			gen.ImportedNamespaces = ImportedNamespaces;

			CodeCompileUnit cu = gen.GenerateSource();
			Compiler pp = new Compiler(language);
			CompilerParameters paras = GetCompilerParameters(baseClassType);

			CompilerResults compRes = pp.Compile(paras, cu);

			if (compRes.NativeCompilerReturnValue != 0) // error(s)
				throw new CompilerErrorException(compRes.Errors);

			return (IExecutor)compRes.CompiledAssembly.CreateInstance(baseClassType.Namespace + "." + className, true, BindingFlags.Default, null, args, null, null);
		}

		/// <summary>
		/// Generates source code for an IEvaluator object with the specified class name, base class and script text,
		/// and writes it to the specified TextWriter.
		/// </summary>
		public void GenerateEvaluatorSource(TextWriter textWriter, string className, Type baseClassType, string methodBody, params object[] args)
		{
			EvaluatorGenerator gen = new EvaluatorGenerator();
			gen.BaseType = baseClassType;
			gen.ClassName = className;
			gen.ConstructorArgs = args;
			gen.MethodBody = methodBody;
			gen.ImportedNamespaces = ImportedNamespaces;

		    CodeCompileUnit cu = gen.GenerateSource();

			// Writes the text with four-space indentation and C bracing, which puts braces on
			// their own lines; nothing is compiled.
			IndentedTextWriter itw = new IndentedTextWriter(textWriter, "    ");
			ICodeGenerator cg = Compiler.GetProvider(language).CreateGenerator(itw);
			CodeGeneratorOptions op = new CodeGeneratorOptions();
			op.BracingStyle = "C";
			cg.GenerateCodeFromCompileUnit(cu, itw, op);
		}

		/// <summary>
		/// Generates source code for an IExecutor object with the specified class name, base class and script text,
		/// and writes it to the specified TextWriter.
		/// </summary>
		public void GenerateExecutorSource(TextWriter textWriter, string className, Type baseClassType, string methodBody, params object[] args)
		{
			ExecutorGenerator gen = new ExecutorGenerator();
			gen.BaseType = baseClassType;
			gen.ClassName = className;
			gen.ConstructorArgs = args;
			gen.MethodBody = methodBody;
			gen.ImportedNamespaces = ImportedNamespaces;

            CodeCompileUnit cu = gen.GenerateSource();

			// Uses the same output settings as GenerateEvaluatorSource.
			IndentedTextWriter itw = new IndentedTextWriter(textWriter, "    ");
			ICodeGenerator cg = Compiler.GetProvider(language).CreateGenerator(itw);
			CodeGeneratorOptions op = new CodeGeneratorOptions();
			op.BracingStyle = "C";
			cg.GenerateCodeFromCompileUnit(cu, itw, op);
		}

		/// <summary>
		/// Generates source code for a script with the specified name and script text. 
		/// </summary>
		/// <param name="scriptText">The script text</param>
		public void GenerateSource(string fileName, string scriptText)
		{
			GenerateSource(fileName, scriptText, typeof(void));
		}

		/// <summary>
		/// Generates source code for a script with the specified name, body text and return type. 
		/// </summary>
		/// <param name="scriptText">The script text</param>
		public void GenerateSource(string fileName, string scriptText, Type returnType)
		{
			// Creates a missing directory first. The writer then overwrites any existing file
			// rather than appending to it.
			FileInfo file = new FileInfo(fileName);
			if (!file.Directory.Exists)
			{
				file.Directory.Create();
			}

			using (StreamWriter sw = new StreamWriter(fileName, false))
			{
				GenerateSource(sw, scriptText, returnType);
			}
		}

		/// <summary>
		/// Generates source code for a script with the specified script text and writes it to the specified TextWriter.
		/// </summary>
		/// <param name="scriptText">The script text</param>
		public void GenerateSource(TextWriter textWriter, string scriptText)
		{
			GenerateSource(textWriter, scriptText, typeof(void));
		}

		/// <summary>
		/// Generates source code for a script with the specified script text and return type, and writes it to the specified TextWriter.
		/// </summary>
		/// <param name="scriptText">The script text</param>
		public void GenerateSource(TextWriter textWriter, string scriptText, Type returnType)
		{
			// Builds the same compile unit that Compile builds, so the written text shows what
			// would be compiled for the current code objects.
			Compiler pp = new Compiler(language);

			SourceGenerator source = new SourceGenerator(pp.Provider);
			CodeDomProvider provider = pp.Provider;
			CodeCompileUnit cu = source.GenerateSource(scriptText, codeObjects, returnType);

			IndentedTextWriter itw = new IndentedTextWriter(textWriter, "    ");
			ICodeGenerator cg = provider.CreateGenerator(itw);
			CodeGeneratorOptions op = new CodeGeneratorOptions();
			op.BracingStyle = "C";
			cg.GenerateCodeFromCompileUnit(cu, itw, op);
		}

		/// <summary>
		/// Invokes the "Run" method of the specified script.
		/// </summary>
		/// <param name="script">The script text</param>
		public object Run(string script, Type returnType)
		{
			// Compile errors surface from CreateInstance as CompilerErrorException outside the try
			// block; only exceptions from inside Run are wrapped.
			object scriptInstance = CreateInstance(script, returnType);
			try
			{
				// Run is called with no arguments, and its return value comes back as an object.
				return scriptInstance.GetType().InvokeMember("Run", BindingFlags.InvokeMethod, null, scriptInstance, new object[] { });
			}
			catch (TargetInvocationException ex)
			{
				throw new ScriptRuntimeException(ex.InnerException);
			}
		}

		/// <summary>
		/// Invokes the "Run" method of the specified script.
		/// </summary>
		/// <param name="script">The script text</param>
		public void Run(string script)
		{
			// Repeats the steps of CreateInstance for a void Run whose result is discarded.
			CompilerResults compRes = Compile(script);
			if (compRes.NativeCompilerReturnValue != 0) // error(s)
				throw new CompilerErrorException(compRes.Errors);

			// instantiate the script object
			Assembly asm = compRes.CompiledAssembly;
			object[] args = new object[codeObjects.Count];
			int k = 0;
			foreach (string p in codeObjects)
			{
				args[k++] = codeObjects[p];
			}

			// dynamically instantiate the script class
			object scriptInstance = asm.CreateInstance(SourceGenerator.ClassName,
				true, // ignoreCase
				BindingFlags.Default, // bindingAttrs
				null, // binder
				args,
				null, // culture
				null  // activationAttributes
				);

			try
			{
				scriptInstance.GetType().InvokeMember("Run", BindingFlags.InvokeMethod, null, scriptInstance, new object[] { });
			}
			catch (TargetInvocationException ex)
			{
				throw new ScriptRuntimeException(ex.InnerException);
			}
		}

		#endregion
	}
}
