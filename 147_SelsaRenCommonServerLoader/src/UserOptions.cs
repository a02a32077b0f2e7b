/*
 * Wraps an SMO UserOptions object so its session-option flags and Name can be read either from a
 * live SMO object or from a SnapReader-backed XML snapshot. FromXml stores the reader and parent
 * id, and loads right away only when ForceLoad is set. Otherwise the first property read calls
 * InternalLoad, which pulls every cached value once, guarded by the shared m_loaded flag. While
 * m_reader is null, InternalLoad returns false and each getter falls back to GetProperty on the
 * wrapped SMO object. ToXml reads every property back through the same getters and writes them as
 * attributes, followed by optional script lines, Urn and Properties.
 */
using System;
using System.Xml;
using System.Collections.Specialized;
using System.Xml.Schema;
using Microsoft.SqlServer.Management.Smo;
using SelsaRen.Common.Shared;

namespace SelsaRen.Common.ServerLoader
{
    /// <summary>
    /// Exposes fifteen boolean SET-style options plus Name. Every getter follows the same two-way
    /// pattern, so a new option needs a getter, a line in InternalLoad and a line in ToXml, all
    /// using the same attribute name string.
    /// </summary>
    public class UserOptions : SqlScriptableObject<Microsoft.SqlServer.Management.Smo.UserOptions>, ISqlObject, ISqlScriptableObject
    {

        /// <summary>
        /// Wraps an existing SMO object under a parent, so getters read live values through
        /// GetProperty until a reader is supplied.
        /// </summary>
        internal UserOptions(Microsoft.SqlServer.Management.Smo.UserOptions OriginalObject, SqlObjectBase Parent) : base(OriginalObject, Parent)  {   }

        /// <summary>
        /// Starts with no wrapped object and no parent; values come through FromXml's reader rather
        /// than from SMO.
        /// </summary>
        public UserOptions() : base(null, null)  {   }

        public bool AbortOnArithmeticErrors
        {
            // The branch is decided only by whether m_reader is set, because InternalLoad returns
            // true for any non-null reader, on the first call and on every later one.
            get
            {
                // Getters pass the OptionsTemplateLazyLoad template rather than the options given
                // to FromXml, so a lazy first load runs the whole InternalLoad block with the
                // template.
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    // The attribute name string must match the one written in ToXml and read in
                    // InternalLoad, or the snapshot value will not line up with this property.
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "AbortOnArithmeticErrors", true);
                }
                else
                {
                    // Without a reader, the value comes from the wrapped SMO object through a
                    // lambda selecting its matching property.
                    return GetProperty(x => x.AbortOnArithmeticErrors);
                }
            }
        }
        public bool AbortTransactionOnError
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "AbortTransactionOnError", true);
                }
                else
                {
                    return GetProperty(x => x.AbortTransactionOnError);
                }
            }
        }
        public bool AnsiNullDefaultOff
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "AnsiNullDefaultOff", true);
                }
                else
                {
                    return GetProperty(x => x.AnsiNullDefaultOff);
                }
            }
        }
        public bool AnsiNullDefaultOn
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "AnsiNullDefaultOn", true);
                }
                else
                {
                    return GetProperty(x => x.AnsiNullDefaultOn);
                }
            }
        }
        public bool AnsiNulls
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "AnsiNulls", true);
                }
                else
                {
                    return GetProperty(x => x.AnsiNulls);
                }
            }
        }
        public bool AnsiPadding
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "AnsiPadding", true);
                }
                else
                {
                    return GetProperty(x => x.AnsiPadding);
                }
            }
        }
        public bool AnsiWarnings
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "AnsiWarnings", true);
                }
                else
                {
                    return GetProperty(x => x.AnsiWarnings);
                }
            }
        }
        public bool ConcatenateNullYieldsNull
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ConcatenateNullYieldsNull", true);
                }
                else
                {
                    return GetProperty(x => x.ConcatenateNullYieldsNull);
                }
            }
        }
        public bool CursorCloseOnCommit
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "CursorCloseOnCommit", true);
                }
                else
                {
                    return GetProperty(x => x.CursorCloseOnCommit);
                }
            }
        }
        public bool DisableDefaultConstraintCheck
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "DisableDefaultConstraintCheck", true);
                }
                else
                {
                    return GetProperty(x => x.DisableDefaultConstraintCheck);
                }
            }
        }
        public bool IgnoreArithmeticErrors
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "IgnoreArithmeticErrors", true);
                }
                else
                {
                    return GetProperty(x => x.IgnoreArithmeticErrors);
                }
            }
        }
        public bool ImplicitTransactions
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ImplicitTransactions", true);
                }
                else
                {
                    return GetProperty(x => x.ImplicitTransactions);
                }
            }
        }
        public bool NoCount
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "NoCount", true);
                }
                else
                {
                    return GetProperty(x => x.NoCount);
                }
            }
        }
        public bool NumericRoundAbort
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "NumericRoundAbort", true);
                }
                else
                {
                    return GetProperty(x => x.NumericRoundAbort);
                }
            }
        }
        public bool QuotedIdentifier
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "QuotedIdentifier", true);
                }
                else
                {
                    return GetProperty(x => x.QuotedIdentifier);
                }
            }
        }
        /// <summary>
        /// Name is overridden so a snapshot can carry its own name, while a live object reports a
        /// fixed name instead of querying SMO.
        /// </summary>
        public override string Name
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Name", true);
                }
                else
                {
                    // With no reader the result is always the literal "UserOptions", whatever the
                    // wrapped object holds.
                    return "UserOptions";
                }
            }
        }

        /// <summary>
        /// Delegates to the base GenerateScript with its default options; ToXml uses this overload
        /// when scripts are included.
        /// </summary>
        public StringCollection Script()
        {
            return GenerateScript();
        }

        /// <summary>
        /// Same as the parameterless overload but forwards caller-chosen generator options to
        /// GenerateScript.
        /// </summary>
        public StringCollection Script(ScriptGeneratorOptions Options)
        {
            return GenerateScript(Options);
        }

        /// <summary>
        /// Only records where the data lives; nothing is read here unless ForceLoad asks for an
        /// eager load.
        /// </summary>
        public override void FromXml(SnapReader reader, SnapOptions options, int parentId)
        {
            m_reader = reader;
            // parentId is kept in m_parentId for base-class use; this method does not write it
            // anywhere else.
            m_parentId = parentId;

            // An eager load uses the caller's options and sets m_loaded, so a later getter's call
            // with the template options will not run the load block again.
            if (options.ForceLoad)
            {
                InternalLoad(m_reader, options);
            }
        }

        /// <summary>
        /// Serialises through the public getters, so output reflects the snapshot when a reader is
        /// set and the live SMO object otherwise.
        /// </summary>
        public override void ToXml(XmlWriter w, int parentId, SnapOptions options)
        {

            // The element is keyed by the parent's id, which links it to its owner in the flat
            // output.
            WriteStartElement(w, parentId);
            // GetValueSafe receives a lambda over the getter, so each read goes through the same
            // reader-or-SMO choice and may trigger the one-time InternalLoad.
            XmlSerializationHelper.WriteAttributeString(w, "AbortOnArithmeticErrors", GetValueSafe<bool>(() => AbortOnArithmeticErrors));
            XmlSerializationHelper.WriteAttributeString(w, "AbortTransactionOnError", GetValueSafe<bool>(() => AbortTransactionOnError));
            XmlSerializationHelper.WriteAttributeString(w, "AnsiNullDefaultOff", GetValueSafe<bool>(() => AnsiNullDefaultOff));
            XmlSerializationHelper.WriteAttributeString(w, "AnsiNullDefaultOn", GetValueSafe<bool>(() => AnsiNullDefaultOn));
            XmlSerializationHelper.WriteAttributeString(w, "AnsiNulls", GetValueSafe<bool>(() => AnsiNulls));
            XmlSerializationHelper.WriteAttributeString(w, "AnsiPadding", GetValueSafe<bool>(() => AnsiPadding));
            XmlSerializationHelper.WriteAttributeString(w, "AnsiWarnings", GetValueSafe<bool>(() => AnsiWarnings));
            XmlSerializationHelper.WriteAttributeString(w, "ConcatenateNullYieldsNull", GetValueSafe<bool>(() => ConcatenateNullYieldsNull));
            XmlSerializationHelper.WriteAttributeString(w, "CursorCloseOnCommit", GetValueSafe<bool>(() => CursorCloseOnCommit));
            XmlSerializationHelper.WriteAttributeString(w, "DisableDefaultConstraintCheck", GetValueSafe<bool>(() => DisableDefaultConstraintCheck));
            XmlSerializationHelper.WriteAttributeString(w, "IgnoreArithmeticErrors", GetValueSafe<bool>(() => IgnoreArithmeticErrors));
            XmlSerializationHelper.WriteAttributeString(w, "ImplicitTransactions", GetValueSafe<bool>(() => ImplicitTransactions));
            XmlSerializationHelper.WriteAttributeString(w, "NoCount", GetValueSafe<bool>(() => NoCount));
            XmlSerializationHelper.WriteAttributeString(w, "NumericRoundAbort", GetValueSafe<bool>(() => NumericRoundAbort));
            XmlSerializationHelper.WriteAttributeString(w, "QuotedIdentifier", GetValueSafe<bool>(() => QuotedIdentifier));
            XmlSerializationHelper.WriteAttributeString(w, "Name", GetValueSafe<string>(() => Name));
            // State and UserData come from the base class but are written here so InternalLoad can
            // read them back under the same names.
            XmlSerializationHelper.WriteAttributeString(w, "State", GetValueSafe<SQLState>(() => State));
            XmlSerializationHelper.WriteAttributeString(w, "UserData", GetValueSafe<Object>(() => UserData));
            // The element is closed before script, Urn and Properties are written, so those follow
            // as separate entries linked by UniqId rather than nested inside it.
            WriteEndElement(w);

            if (options.IncludeScript)
            {
                // Script lines are stored under the "AxScript" name with this object's UniqId, and
                // are produced only when IncludeScript is set.
                XmlSerializationHelper.ToXmlStringCollection(w, Script(), "AxScript", UniqId);
            }
            // The null-conditional calls skip Urn or Properties when they are absent instead of
            // throwing.
            this.Urn?.ToXml(w, UniqId, options);
            this.Properties?.ToXml(w, UniqId, options);
        }


        /// <summary>
        /// Runs the full read at most once per instance and reports whether a reader is available,
        /// which the getters use to choose their source.
        /// </summary>
        protected override bool InternalLoad(SnapReader reader, SnapOptions options)
        {
            // A null reader means there is no snapshot, so callers fall back to the live SMO
            // object.
            if (reader == null)
                return false;
            if (!m_loaded)
            {
                // The flag is set before any read, so a read that throws leaves the object marked
                // loaded and no retry happens, and any re-entrant getter call during loading skips
                // this block.
                m_loaded = true;

                // UniqId is the only value assigned here and the only one read with false as the
                // last argument; ToXml later uses it to tag script, Urn and Properties.
                UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);
                // The return values of these reads are discarded, so whatever they keep for later
                // getter calls is held inside the helper, which is given this object.
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "AbortOnArithmeticErrors", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "AbortTransactionOnError", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "AnsiNullDefaultOff", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "AnsiNullDefaultOn", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "AnsiNulls", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "AnsiPadding", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "AnsiWarnings", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "ConcatenateNullYieldsNull", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "CursorCloseOnCommit", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "DisableDefaultConstraintCheck", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IgnoreArithmeticErrors", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "ImplicitTransactions", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "NoCount", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "NumericRoundAbort", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "QuotedIdentifier", true);
                // Name, State and UserData are read with the same names ToXml writes, so the
                // attribute set round-trips.
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Name", true);
                XmlSerializationHelper.GetPropertyCached<SQLState>(reader, this, options, "State", true);
                XmlSerializationHelper.GetPropertyCached<Object>(reader, this, options, "UserData", true);
                // Urn and Properties are child objects rather than attributes, read through the
                // object variant with a null default.
                XmlSerializationHelper.GetPropertyObjectCached<Urn>(reader, this, options, "Urn", null);
                XmlSerializationHelper.GetPropertyObjectCached<SqlPropertyCollection>(reader, this, options, "Properties", null);
            }
            // True is returned even when the block was skipped, so repeat calls cost only the flag
            // check.
            return true;
        }



    }

}
