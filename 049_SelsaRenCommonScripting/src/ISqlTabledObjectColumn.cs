/*
 * Gives the full definition of a column in a table-like object: length, computed text, identity
 * settings, nullability, collation, bound default and rule ids, rowguid and timestamp flags, user
 * type, and default constraint. IsBlob, TypeStatement and InPrimaryKey are read-only, so callers
 * cannot set them.
 */
using System;

namespace SelsaRen.Common.Scripting 
{
/// <summary>
/// summary description for ISqlTabledObjectColumn
/// </summary>
	public interface ISqlTabledObjectColumn:ISqlColumn
	{		
		int Length {get;set;}		
		bool IsComputed {get;set;}
		string ComputedText {get;set;}
		bool IsIdentity {get;set;}
		bool IsIdentityNotForReplication{get;set;}
		/// <summary>
		/// The identity increment and seed are decimal, not int.
		/// </summary>
		decimal IdentIncr {get;set;}
		decimal IdentSeed {get;set;}
		bool IsNullable {get;set;}
		string Collation {get;set;}
		int DefaultId {get;set;}
		int RuleId {get;set;}
		bool IsRowGuidCol {get;set;}
		bool IsTimestamp {get;set;}
		int UserTypeId {get;set;}
		string UserTypeName {get;set;}
		bool HasUserType {get;set;}
		bool IsBlob {get;}
		SqlDefaultConstraint DefaultConstraint {get;set;}
		/// <summary>
		/// Default is typed as Object and sits alongside the typed DefaultConstraint.
		/// </summary>
		Object Default {get;set;}
		string TypeStatement {get;}
		bool InPrimaryKey {get;}
	}
}
