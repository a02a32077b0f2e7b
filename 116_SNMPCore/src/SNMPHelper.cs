/*
 * Converts between the library's Variable bindings and SNMPVariable, and between a TrapInfo and
 * the twelve fixed OID bindings defined in SNMPDefaults. On send, TransformTrapInfo builds the
 * binding list and the list overload of Transform turns it into library Variables. On receive, the
 * reverse list overload produces SNMPVariables whose OID strings ParseTrapInfo matches back onto
 * TrapInfo fields. The two directions differ on empty input: the outgoing list Transform returns
 * an empty list, while the incoming one returns null.
 */
using Lextm.SharpSnmpLib;
using System.Collections.Generic;

namespace SNMPCore
{
    internal class SNMPHelper
    {
        internal static Variable Transform(SNMPVariable Variable)
        {
            if (Variable == null)
                return null;

            // A null Value is sent as an empty OctetString rather than failing.
            string val = Variable.Value == null ? string.Empty : Variable.Value;

            // A string OID takes precedence; OIDUint is used only when OIDStr is null or empty, as
            // it is for bindings built with the uint[] constructor. Every value goes out as an
            // OctetString, whatever it means.
            if (string.IsNullOrEmpty(Variable.OIDStr))
                return new Variable(Variable.OIDUint, new OctetString(val));
            else
                return new Variable(new ObjectIdentifier(Variable.OIDStr), new OctetString(val));
        }

        /// <summary>
        /// Keeps input order and skips null entries, so the result can be shorter than the input;
        /// an empty input yields an empty list.
        /// </summary>
        internal static List<Variable> Transform(List<SNMPVariable> Variables)
        {
            List<Variable> res = new List<Variable>();

            foreach (SNMPVariable var in Variables)
            {
                //Add only non-null variables
                Variable varnew = Transform(var);
                if (varnew != null)
                    res.Add(varnew);
            }

            return res;
        }

        internal static SNMPVariable Transform(Variable Variable)
        {
            if (Variable == null)
                return null;
            // A binding with no data becomes an empty string; otherwise the data's own text form
            // is kept.
            string val = Variable.Data == null ? string.Empty : Variable.Data.ToString();
            // A dot is prepended so the OID text can equal the dot-prefixed OID_ constants, which
            // ParseTrapInfo compares as exact strings; the result always carries OIDStr, never
            // OIDUint.
            return new SNMPVariable("." + Variable.Id.ToString(), val);
        }

        internal static List<SNMPVariable> Transform(List<Variable> Variables)
        {
            // Null or empty input returns null rather than an empty list, so a trap with no
            // bindings leaves TrappedEventArgs.TrapVariables null and GetTrapInfo then returns
            // null.
            if (Variables == null || Variables.Count <= 0)
                return null;

            List<SNMPVariable> res = new List<SNMPVariable>();

            foreach (Variable var in Variables)
            {
                //Add only non-null variables
                SNMPVariable varnew = Transform(var);
                if (varnew != null)
                    res.Add(varnew);
            }

            return res;
        }

        internal static List<SNMPVariable> TransformTrapInfo(TrapInfo Info)
        {
            // Always twelve bindings in this fixed order, one per TrapInfo field; a null field
            // still produces a binding, which Transform later sends as an empty string.
            List<SNMPVariable> dblist = new List<SNMPVariable>();

            dblist.Add(new SNMPVariable(SNMPDefaults.OID_Machine, Info.Machine));
            dblist.Add(new SNMPVariable(SNMPDefaults.OID_Instance, Info.Instance));
            dblist.Add(new SNMPVariable(SNMPDefaults.OID_Device,Info.Device));
            dblist.Add(new SNMPVariable(SNMPDefaults.OID_Database,Info.Database));
            dblist.Add(new SNMPVariable(SNMPDefaults.OID_Table,Info.Table));
            dblist.Add(new SNMPVariable(SNMPDefaults.OID_Metric,Info.Metric));
            dblist.Add(new SNMPVariable(SNMPDefaults.OID_MetricDescription,Info.MetricDescription));
            dblist.Add(new SNMPVariable(SNMPDefaults.OID_Value,Info.Value));
            dblist.Add(new SNMPVariable(SNMPDefaults.OID_TimeStamp,Info.TimeStamp));
            dblist.Add(new SNMPVariable(SNMPDefaults.OID_Severity,Info.Severity));
            dblist.Add(new SNMPVariable(SNMPDefaults.OID_Description, Info.Description));
            dblist.Add(new SNMPVariable(SNMPDefaults.OID_Comments, Info.Comments));

            return dblist;
        }

        internal static TrapInfo ParseTrapInfo(List<SNMPVariable> TrapVariables)
        {
            // Returns null when there are no bindings; otherwise any field whose OID is absent
            // stays null.
            if (TrapVariables == null || TrapVariables.Count == 0)
                return null;
            TrapInfo info = new TrapInfo();

            foreach(SNMPVariable var in TrapVariables)
            {
                // Matching is on the whole string, so ".1.3.6.1.4.1.47019.1.1.6" sets Metric, but
                // the same OID without its leading dot falls to default and is ignored. If an OID
                // repeats, the last value wins. A field sent from a null value comes back as an
                // empty string, not null.
                switch (var.OIDStr)
                {
                    case SNMPDefaults.OID_Machine:
                        info.Machine = var.Value;
                        break;
                    case SNMPDefaults.OID_Instance:
                        info.Instance = var.Value;
                        break;
                    case SNMPDefaults.OID_Device:
                        info.Device = var.Value;
                        break;
                    case SNMPDefaults.OID_Database:
                        info.Database = var.Value;
                        break;
                    case SNMPDefaults.OID_Table:
                        info.Table = var.Value;
                        break;
                    case SNMPDefaults.OID_Metric:
                        info.Metric = var.Value;
                        break;
                    case SNMPDefaults.OID_MetricDescription:
                        info.MetricDescription = var.Value;
                        break;
                    case SNMPDefaults.OID_Value:
                        info.Value = var.Value;
                        break;
                    case SNMPDefaults.OID_TimeStamp:
                        info.TimeStamp = var.Value;
                        break;
                    case SNMPDefaults.OID_Severity:
                        info.Severity = var.Value;
                        break;
                    case SNMPDefaults.OID_Description:
                        info.Description = var.Value;
                        break;
                    case SNMPDefaults.OID_Comments:
                        info.Comments = var.Value;
                        break;
                    default:
                        break;
                }
            }

            return info;
        }
    }
}
