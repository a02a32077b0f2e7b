/*
 * Carries the context a statement needs (server, script, batch, parent, scope and XML element)
 * into statement constructors. Every Build overload creates the type through
 * Activator.CreateInstance with a builder as the only argument, so the type needs a constructor
 * that accepts a StatementBuilder and must derive from Statement for the cast.
 */
using System;
using System.Xml;
using SelsaRen.Enforce.SqlMetaData;
using SelsaRen.Enforce.SqlServer;

namespace SelsaRen.Enforce.SqlScript;

/// <summary>
/// Holds the context (server, script, batch, parent and XML element) used to build statements
/// </summary>
public sealed class StatementBuilder
{
	/// <summary>Constructor.</summary>
	internal StatementBuilder(Server server, SQLScript script, Batch batch, Statement parent, SqlObjectTypeScope scope, XmlElement stick)
	{
		this.parent = parent;
		this.scope = scope;
		this.stick = stick;
		this.batch = batch;
		this.script = script;
		this.server = server;
	}

	/// <summary>Builds statement.</summary>
	internal static Statement Build(Server server, Type type, SQLScript script, Batch batch, Statement parent, SqlObjectTypeScope scope, XmlElement el) {
		var builder = new StatementBuilder(server, script, batch, parent, scope, el);

		return Build(type, builder);
	}

	internal static Statement Build(Type type, StatementBuilder builder) {
		object obj = Activator.CreateInstance(type, builder);

		return (Statement)obj;
	}

	internal Statement Build(Type type) {
		object obj = Activator.CreateInstance(type, this);
		return (Statement)obj;
	}

	internal StatementBuilder Clone() {
		// Clone copies the references, so the copy points to the same server, script and XML
		// element.
		var builder = new StatementBuilder(server, script, batch, parent, scope, stick);
		return builder;
	}

	internal Batch batch;
	internal Statement parent;
	internal SqlObjectTypeScope scope;
	internal SQLScript script;
	internal Server server;
	internal XmlElement stick;
}
