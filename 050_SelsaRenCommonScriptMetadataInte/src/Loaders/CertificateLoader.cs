/*
 * Turns parsed CREATE CERTIFICATE and ALTER CERTIFICATE statements into Certificate objects in the
 * shared DataObjectsStore. A create statement is read as a flat list of name and string tokens,
 * and each token is classified by the keyword or equals sign just before it. An alter statement
 * finds the stored certificate by name and changes only its private key encryption type or its
 * begin-dialog flag. Encryption types are stored as the short codes declared below.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.ScriptMetadata.Helpers;
using SelsaRen.Common.ScriptMetadata.Internal.Enums;
using SelsaRen.Common.ScriptMetadata.Internal.Objects;

namespace SelsaRen.Common.ScriptMetadata.Internal.Loaders
{
    internal class CertificateLoader : ILoader
    {
        private const string ON = "ON";
        private const string NO_PRIVATE_KEY = "NA";
        private const string ENC_BY_MASTER_KEY = "MK";
        private const string ENC_BY_USER_PSW = "PW";
        /// <summary>
        /// Fallback format for start and expiry dates that DateTime.Parse rejects under the current
        /// culture. It is read with en-US rules; the format has spaces around the slashes, and
        /// white space is allowed when parsing.
        /// </summary>
        private const string DATE_TIME_FORMAT = "MM / dd / yyyy";
        private const string CULTURE_INFO = "en-US";
        private readonly MetadataSource source;

        public CertificateLoader(MetadataSource source)
        {
            this.source = source;
        }

        public void LoadObject(NonterminalToken root)
        {
            switch (root.Symbol.Index)
            {
                case SymbolTable.NonterminalIndex.ALTER_CERTIFICATE:
                    LoadAlter(root);
                    break;
                case SymbolTable.NonterminalIndex.CREATE_CERTIFICATE:
                    LoadCreate(root);
                    break;
            }
        }

        /// <summary>
        /// The id is drawn before any parameter is read, and the certificate is stored even when no
        /// name token is found.
        /// </summary>
        private void LoadCreate(NonterminalToken root)
        {
            var certificate = new Certificate(source.DataObjectsStore);
            certificate.Id =GeneratingHelper.GetNextId(SqlTypes.Certificate);
            SetCreateCertificateParam(certificate, GetCreateTokens(root));
                   
            source.DataObjectsStore.AddDataObject(certificate);
        }

        /// <summary>
        /// Looks the certificate up by name with no schema; a missing certificate saves an error
        /// and leaves the store unchanged.
        /// </summary>
        private void LoadAlter(NonterminalToken root)
        {
            Certificate certificate = null;
            var certTokName = ParsedTreeHelper.FindToken(root, SymbolTable.TerminalIndex.EntityPart, false);
            
            if (certTokName != null)
            {
                ObjectName name = ObjectName.GetObjectName(certTokName);
                certificate = source.DataObjectsStore.FindObject(SqlTypes.Certificate, null, name.Name) as Certificate;
                
                if (certificate == null)
                {
                    source.DataObjectsStore.SaveError(string.Format("Alter operation ignored for the object ({0}) ‘{1}.{2}’", SqlTypes.Certificate, name.SchemaName, name.Name));
                    return;
                }                    
            }

            SetAlterCertificateParam(certificate, GetAlterTokens(root));
        }
        
        /// <summary>
        /// Returns every EntityPart and quoted string literal of the statement, in order; each is
        /// later classified by the token before it.
        /// </summary>
        private List<Token> GetCreateTokens(NonterminalToken root)
        {
            var terminals = new List<int>();
            terminals.Add(SymbolTable.TerminalIndex.EntityPart);
            terminals.Add(SymbolTable.TerminalIndex.QUOTED_STRING_LITERAL);
            return ParsedTreeHelper.FindTokens(root, terminals, null, null);
        }
        
        /// <summary>
        /// Collects the alter keywords whose count and kind decide the result in
        /// SetAlterCertificateParam.
        /// </summary>
        private List<Token> GetAlterTokens(NonterminalToken root)
        {
            var terminals = new List<int>();
            terminals.Add(SymbolTable.TerminalIndex.DECRYPTION);
            terminals.Add(SymbolTable.TerminalIndex.ENCRYPTION);
            terminals.Add(SymbolTable.TerminalIndex.REMOVE);
            terminals.Add(SymbolTable.TerminalIndex.BEGIN_DIALOG);

            return ParsedTreeHelper.FindTokens(root, terminals, null, null);
        }

        private void SetCreateCertificateParam(Certificate certificate, List<Token> tokens)
        {
            foreach (Token token in tokens)
            {
                SetCreateCertificateParam(certificate, token);
            }
        }

        /// <summary>
        /// Classifies one value token by the token before it. For CREATE CERTIFICATE c
        /// AUTHORIZATION u WITH SUBJECT = 'x', c follows CERTIFICATE and becomes the name, and u
        /// follows AUTHORIZATION and becomes both issuer and principal. The value 'x' follows EQ,
        /// so the keyword before the EQ, SUBJECT, decides where it goes. Values after any other
        /// token are ignored.
        /// </summary>
        private void SetCreateCertificateParam(Certificate certificate, Token token)
        {
            Token prevToken = ParsedTreeHelper.GetPreviousToken(token);
            int prevTokenIndex = prevToken.Symbol.Index;
            ObjectName param=null;

            if (token.Symbol.Index == SymbolTable.TerminalIndex.EntityPart)
            {
                param = ObjectName.GetObjectName(token);
            }

            if (token.Symbol.Index == SymbolTable.TerminalIndex.QUOTED_STRING_LITERAL)
            {
                // String literals are unquoted and wrapped in an ObjectName, so both token kinds
                // are read through param.Name.
                param = new ObjectName(StringHelper.ExtractQuoteString(token.Text));
            }

            if (param == null)
            {
                return;
            }

            switch (prevTokenIndex)
            {
                case SymbolTable.TerminalIndex.AUTHORIZATION:
                    {
                        certificate.IssuerName = param.Name;
                        certificate.PrincipalName = param.Name;
                        break;
                    }
                case SymbolTable.TerminalIndex.EQ:
                    {
                        SetCertificateExtraParams(certificate, prevToken, param.Name);
                        break;
                    }
                case SymbolTable.TerminalIndex.CERTIFICATE:
                    {
                        certificate.Name = param.Name;
                        break;
                    }
            }
        }

        /// <summary>
        /// Receives the EQ token and looks one token further back for the option keyword.
        /// </summary>
        private void SetCertificateExtraParams(Certificate certificate, Token token, string parametrName)
        {
            Token tokenSubject = ParsedTreeHelper.GetPreviousToken(token);
            switch (tokenSubject.Symbol.Index)
            {
                case SymbolTable.TerminalIndex.PASSWORD:
                    {
                        // A password sets the user-password code only when it belongs to
                        // ENCRYPTION BY PASSWORD; a DECRYPTION BY PASSWORD value leaves the type
                        // as it was.
                        if (IsEncryptToken(tokenSubject))
                        {
                            certificate.PvtKeyEncryptionType = ENC_BY_USER_PSW;
                        }
                        break;
                    }
                case SymbolTable.TerminalIndex.SUBJECT:
                    {
                        certificate.Subject = parametrName;
                        break;
                    }
                case SymbolTable.TerminalIndex.BEGIN_DIALOG:
                    {
                        // "ON", in any case, counts as true.
                        certificate.IsActiveForBeginDialog = ParseClause(parametrName);
                        break;
                    }
                case SymbolTable.TerminalIndex.EXPIRY_DATE:
                    {
                        certificate.ExpiryDate = ParseDate(parametrName);
                        break;
                    }
                case SymbolTable.TerminalIndex.START_DATE:
                    {
                        certificate.StartDate = ParseDate(parametrName);
                        break;
                    }
            }
        }
        
        /// <summary>
        /// True when the token is PASSWORD, preceded by BY and, before that, by ENCRYPTION.
        /// </summary>
        private bool IsEncryptToken(Token token)
        {
            return token.Symbol.Index == SymbolTable.TerminalIndex.PASSWORD && ParsedTreeHelper.GetPreviousToken(token).Symbol.Index == SymbolTable.TerminalIndex.BY &&
             ParsedTreeHelper.GetPreviousToken(ParsedTreeHelper.GetPreviousToken(token)).Symbol.Index == SymbolTable.TerminalIndex.ENCRYPTION;
        }

        private bool ParseClause(string clause)
        {
            return string.Equals(clause, ON, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Tries DateTime.Parse with the current culture first, then the fixed en-US format; if
        /// both throw FormatException, the current local time is returned instead of failing.
        /// </summary>
        private DateTime ParseDate(string date)
        {
            DateTime tmpData = DateTime.Now;
            try
            {
               tmpData = DateTime.Parse(date);
            }
            catch (FormatException)
            {
                try
                {
                    tmpData = DateTime.ParseExact(date, DATE_TIME_FORMAT, new CultureInfo(CULTURE_INFO),DateTimeStyles.AllowWhiteSpaces);
                }
                catch (FormatException)
                { }
            }
            return tmpData;
        }

        /// <summary>
        /// Exactly one collected keyword picks the action: DECRYPTION sets the master key code,
        /// ENCRYPTION the user password code and REMOVE the no-private-key code. BEGIN_DIALOG reads
        /// the value two tokens on, past the equals sign, so ACTIVE FOR BEGIN_DIALOG = ON gives
        /// true.
        /// </summary>
        private void SetAlterCertificateParam(Certificate certificate, List<Token> tokens)
        {
            if (tokens.Count == 1)
            {
                switch (tokens[0].Symbol.Index)
                {
                    case SymbolTable.TerminalIndex.DECRYPTION:
                        certificate.PvtKeyEncryptionType = ENC_BY_MASTER_KEY;
                        break;
                    case SymbolTable.TerminalIndex.ENCRYPTION:
                        certificate.PvtKeyEncryptionType = ENC_BY_USER_PSW;
                        break;
                    case SymbolTable.TerminalIndex.REMOVE:
                        certificate.PvtKeyEncryptionType = NO_PRIVATE_KEY;
                        break;
                    case SymbolTable.TerminalIndex.BEGIN_DIALOG:
                        Token tokenBooleanvalue= ParsedTreeHelper.GetNextToken(ParsedTreeHelper.GetNextToken(tokens[0]));
                        certificate.IsActiveForBeginDialog = ParseClause(tokenBooleanvalue.Text);
                        break;
                }
            }
            else // it's by password
            {
                // Any other count, including zero or a clause with both DECRYPTION and ENCRYPTION,
                // sets the user password code.
                certificate.PvtKeyEncryptionType = ENC_BY_USER_PSW;
            }
        }
    }
}
