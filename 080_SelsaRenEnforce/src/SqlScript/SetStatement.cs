/*
 * Classifies a SET statement in its constructor and fills three read-only fields. An ON/OFF option
 * name is parsed into a SetStatementType member, with Other for unknown names. DATEFORMAT and
 * transaction isolation level are found through their own nodes and keep their option text in
 * StrValue.
 */
using System;
using SelsaRen.Enforce.SqlMetaData;
using static SelsaRen.Enforce.SqlMetaData.StringExtensions;

namespace SelsaRen.Enforce.SqlScript {
    public sealed class SetStatement : Statement
    {
        public readonly bool? OFF;
        public readonly SetStatementType SetStatementType;
        public readonly string StrValue;

        public SetStatement(StatementBuilder builder) : base(builder)
        {
            StrValue = builder.stick.Text(".//on_or_off_tag").ToUpper();
            // With no ON/OFF tag, StrValue and OFF both stay null. Otherwise OFF is true only for
            // exactly 'OFF', so 'ON' gives false.
            if (StrValue == "") StrValue = null;
            else OFF = StrValue == "OFF";

            string s = builder.stick.Text(".//set_option_on_off_list").ToUpper();

            if (s.IsNotEmpty())
            {
                // Multi-word STATISTICS options get underscores so they can match member names:
                // 'STATISTICS IO' becomes 'STATISTICS_IO'.
                if (s.StartsWith("STATISTICS")) s = s.Replace(" ", "_");
                // An option name with no matching SetStatementType member becomes Other.
                SetStatementType = Enum.TryParse(s, true, out SetStatementType parsed) ? parsed : SetStatementType.Other;
            }
            else
            {
                s = builder.stick.Text(".//set_dateformat_option_const");
                if (s.IsNotEmpty())
                {
                    SetStatementType = SetStatementType.DATEFORMAT;
                    StrValue = s;
                }
                else
                {
                    // When no branch matches, SetStatementType keeps the enum's default value.
                    s = builder.stick.Text(".//set_transaction_isolation_level");
                    if (s.IsNotEmpty())
                    {
                        SetStatementType = SetStatementType.TRANSACTION_ISOLATION_LEVEL;
                        StrValue = s;
                    }
                }
            }
        }

        /// <summary>
        /// Mirrors OFF, and stays null when OFF is null.
        /// </summary>
        public bool? ON => OFF == null ? null : !OFF;

        public string OptValue => Script();

        public string TableName => SetStatementType != SetStatementType.IDENTITY_INSERT
            ? null
            : Stick.Text(".//object_name");
    } //class SetStatement
} //namespace SelsaRen.Enforce.SqlScript
