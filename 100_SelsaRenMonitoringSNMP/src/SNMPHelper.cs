/*
 * Converts between the library's Variable objects and the SNMPVariable wrapper, and between a
 * TrapInfo and its twelve trap variables. Outgoing data runs through TransformTrapInfo and then
 * Transform on a list of SNMPVariable before SNMPMessenger sends it. Incoming data runs through
 * Transform on a list of Variable in SNMPListener, and then through ParseTrapInfo when a handler
 * asks for a TrapInfo. The two directions line up only because incoming OIDs are written with the
 * same leading dot as the SNMPDefaults constants.
 */
using System;
using System.Collections.Generic;
using Lextm.SharpSnmpLib;

namespace SelsaRen.Monitoring.SNMP
{
    class SNMPHelper
    {
        #region - Variables parsing
        /// <summary>
        /// Returns null for a null or empty list. Variables whose OID text matches no OID_ constant
        /// are skipped, and a field with no matching variable stays null. If one OID occurs twice,
        /// the later value wins.
        /// </summary>
        internal static TrapInfo ParseTrapInfo(List<SNMPVariable> TrapVariables)
        {
            if (TrapVariables == null || TrapVariables.Count == 0)
            {
                return null;
            }

            TrapInfo Trap = new TrapInfo();

            foreach (var v in TrapVariables)
            {
                // This is an exact string match, so an OID written without the leading dot, such
                // as 1.3.6.1.4.1.47019.1.1.1, falls through every case.
                switch (v.OIDStr)
                {
                    case SNMPDefaults.OID_Machine:
                        Trap.Machine = v.Value;
                        break;
                    case SNMPDefaults.OID_Instance:
                        Trap.Instance = v.Value;
                        break;
                    case SNMPDefaults.OID_Device:
                        Trap.Device = v.Value;
                        break;
                    case SNMPDefaults.OID_Database:
                        Trap.Database = v.Value;
                        break;
                    case SNMPDefaults.OID_Table:
                        Trap.Table = v.Value;
                        break;
                    case SNMPDefaults.OID_Metric:
                        Trap.Metric = v.Value;
                        break;
                    case SNMPDefaults.OID_MetricDescription:
                        Trap.MetricDescription = v.Value;
                        break;
                    case SNMPDefaults.OID_Value:
                        Trap.Value = v.Value;
                        break;
                    case SNMPDefaults.OID_TimeStamp:
                        Trap.TimeStamp = v.Value;
                        break;
                    case SNMPDefaults.OID_Severity:
                        Trap.Severity = v.Value;
                        break;
                    case SNMPDefaults.OID_Description:
                        Trap.Description = v.Value;
                        break;
                    case SNMPDefaults.OID_Comments:
                        Trap.Comments = v.Value;
                        break;
                }
            }

            return Trap;
        }
        #endregion - Variables parsing

        #region - Transformations between SelsaRen Monitoring and SharpSNMPLib
        /// <summary>
        /// A null input gives null so the list overload can skip it, and a null Value is sent as an
        /// empty octet string.
        /// </summary>
        internal static Variable Transform(SNMPVariable Variable)
        {
            if (Variable == null)
            {
                return null;
            }

            string Value = Variable.Value ?? "";

            // The text OID takes priority; the uint array is used only when OIDStr is null or
            // empty, as it is for objects built with the uint[] constructor.
            if (String.IsNullOrEmpty(Variable.OIDStr))
            {
                return new Variable(Variable.OIDUint, new OctetString(Value));
            } else {
                return new Variable(new ObjectIdentifier(Variable.OIDStr), new OctetString(Value));
            }
        }

        /// <summary>
        /// Null items are dropped, so the result can be shorter than the input, but it is never
        /// null.
        /// </summary>
        internal static List<Variable> Transform(List<SNMPVariable> Variables)
        {
            List<Variable> Vars = new List<Variable>();
            Variable NewVar;

            foreach (var v in Variables)
            {
                NewVar = Transform(v);

                if (NewVar != null)
                {
                    Vars.Add(NewVar);
                }
            }

            return Vars;
        }

        /// <summary>
        /// The OID is kept as dotted text with the leading dot of the OID_ constants, and the data
        /// only as its ToString text, whatever SNMP type the data had.
        /// </summary>
        internal static SNMPVariable Transform(Variable Variable)
        {
            if (Variable == null)
            {
                return null;
            }

            // The dot is prefixed because ParseTrapInfo compares against constants that begin with
            // one.
            return new SNMPVariable("." + Variable.Id.ToString(), Variable.Data.ToString());
        }

        /// <summary>
        /// Unlike the outgoing overload, a null or empty input gives null rather than an empty
        /// list. So TrapVariables on a received trap with no variables is null, and GetTrapInfo
        /// then also returns null.
        /// </summary>
        internal static List<SNMPVariable> Transform(List<Variable> Variables)
        {
            if (Variables != null && Variables.Count > 0)
            {
                List<SNMPVariable> Vars = new List<SNMPVariable>();
                SNMPVariable NewVar;

                foreach (var v in Variables)
                {
                    NewVar = Transform(v);

                    if (NewVar != null)
                    {
                        Vars.Add(NewVar);
                    }
                }

                return Vars;
            } else {
                return null;
            }
        }

        /// <summary>
        /// Always yields all twelve variables in OID_ order, including fields left null, which
        /// Transform later sends as empty octet strings.
        /// </summary>
        internal static List<SNMPVariable> TransformTrapInfo(TrapInfo Info)
        {
            return new List<SNMPVariable>()
            {
                new SNMPVariable(SNMPDefaults.OID_Machine, Info.Machine),
                new SNMPVariable(SNMPDefaults.OID_Instance, Info.Instance),
                new SNMPVariable(SNMPDefaults.OID_Device, Info.Device),
                new SNMPVariable(SNMPDefaults.OID_Database, Info.Database),
                new SNMPVariable(SNMPDefaults.OID_Table, Info.Table),
                new SNMPVariable(SNMPDefaults.OID_Metric, Info.Metric),
                new SNMPVariable(SNMPDefaults.OID_MetricDescription, Info.MetricDescription),
                new SNMPVariable(SNMPDefaults.OID_Value, Info.Value),
                new SNMPVariable(SNMPDefaults.OID_TimeStamp, Info.TimeStamp),
                new SNMPVariable(SNMPDefaults.OID_Severity, Info.Severity),
                new SNMPVariable(SNMPDefaults.OID_Description, Info.Description),
                new SNMPVariable(SNMPDefaults.OID_Comments, Info.Comments)
            };
        }
        #endregion - Transformations between SelsaRen Monitoring and SharpSNMPLib
    }
}
