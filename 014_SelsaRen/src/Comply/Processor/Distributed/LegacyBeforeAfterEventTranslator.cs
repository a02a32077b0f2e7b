/*
 * Builds the same BeforeAfterAuditEvent shape from a LegacyChangeTransaction object instead of
 * XML. It copies the header properties directly and groups the LegacyChangeData entries into rows
 * with the same consecutive-key rule the XML translator uses. Values pass through
 * BeforeAfterChangeEntity.EncryptValue rather than being decoded.
 */
using SelsaRen.Audit.BeforeAfter.AppLogic.LegacyConversion;
using SelsaRen.Comply.Shared;
using SelsaRen.Comply.Shared.Event;
using SelsaRen.Comply.Shared.Types.Entities;
using SelsaRen.Comply.Shared.Types;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SelsaRen.Comply.Processor.Distributed
{
    public class LegacyBeforeAfterEventTranslator
    {
        public BeforeAfterAuditEvent Translate(LegacyChangeTransaction log, string serverName)
        {
            BeforeAfterAuditEvent baevent = new BeforeAfterAuditEvent();
            baevent.ApplicationName = log.ApplicationName;
            // The legacy transaction exposes no transaction id, so the event carries null.
            baevent.TransactionId = null;
            baevent.TableName = log.TableName;
            baevent.SchemaName = log.TableSchema;
            baevent.LoginName = log.ChangeUser;
            baevent.ClientHostName = log.HostName;
            baevent.DatabaseName = log.DatabaseName;
            baevent.StartTime = log.ChangeDate;
            // Only 1 and 2 are named; every other AuditAction value, including 0 or any unexpected
            // code, becomes Delete.
            switch (log.AuditAction)
            {
                case 1:
                    baevent.Operation = OperationType.Update;
                    break;
                case 2:
                    baevent.Operation = OperationType.Insert;
                    break;
                default:
                    baevent.Operation = OperationType.Delete;
                    break;
            }

            baevent.ServerName = serverName;      

            // Row ids come from Guid.NewGuid, so translating the same transaction twice gives
            // different row ids.
            baevent.Rows = TranslateChangeRow(log.DataChanges).ToArray();

            return baevent;
        }

        /// <summary>
        /// Keys A, A, B give two rows with 2 and 1 values; an empty list gives no rows.
        /// </summary>
        private List<BeforeAfterRow> TranslateChangeRow(List<LegacyChangeData> changes)
        {
            List<BeforeAfterRow> rows = new List<BeforeAfterRow>();

            if (changes.Count > 0)
            {
                string previous_rowKey = changes[0].RowKey;
                BeforeAfterRow br = new BeforeAfterRow();
                br.Id = Guid.NewGuid();
                List<BeforeAfterValue> col_values = new List<BeforeAfterValue>();

                for (int i = 0; i < changes.Count; i++)
                {
                    string key = changes[i].RowKey;

                    if (key != previous_rowKey)
                    {
                        br.Values = col_values.ToArray();
                        rows.Add(br);

                        br = new BeforeAfterRow();
                        br.Id = Guid.NewGuid();
                        col_values = new List<BeforeAfterValue>();

                        previous_rowKey = key;
                    }

                    BeforeAfterValue bav = new BeforeAfterValue();

                    bav.Column = changes[i].Column;
                    // Null old or new values stay null; only non-null values go through
                    // EncryptValue.
                    bav.BeforeValue = changes[i].OldValue == null ? null : BeforeAfterChangeEntity.EncryptValue(changes[i].OldValue);
                    bav.Value = changes[i].NewValue == null ? null : BeforeAfterChangeEntity.EncryptValue(changes[i].NewValue);

                    col_values.Add(bav);
                }

                // Adds the final group, which the loop never closes.
                br.Values = col_values.ToArray();
                rows.Add(br);
            }

            return rows;
        }
    }
}
