/*
 * CDC information whose captured-column factory returns Sql2014CapturedColumn objects for the 2014
 * model.
 */
using System.Xml.Serialization;

namespace SelsaRen.Common.Scripting
{
    public class Sql2014CdcInformation : Sql2012CdcInformation
    {
        internal override Sql2008CapturedColumn CreateCapturedColumn()
        {
            return new Sql2014CapturedColumn();
        }
    }
}
