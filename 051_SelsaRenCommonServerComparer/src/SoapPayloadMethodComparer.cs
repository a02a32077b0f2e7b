/*
 * Compares one SOAP payload method on two servers and tags the result SOAPPAYLOADMETHOD. It
 * returns null when both sides are missing, or when either side is a system object while
 * IgnoreSystemObjects is set. After an Equal base comparison, it checks the login type, XSD schema
 * option, result format, name and the SqlMethod string.
 */
using System;
using SelsaRen.Common.Shared;
using SelsaRen.Common.ServerLoader;
namespace SelsaRen.Common.ServerComparer
{
    public class SoapPayloadMethodComparer : BaseComparer<SoapPayloadMethod>
    {
        public override ComparedObject CompareObjects(SoapPayloadMethod master, SoapPayloadMethod target, ComparisonOptions options)
        {
            if (master == null && target == null) return null;
            if (options.IgnoreSystemObjects)
            {
                if ((master != null && master.IsSystemObject) || (target != null && target.IsSystemObject))
                    return null;
            }
            ComparedObject result = base.CompareObjects(master, target, options);
            result.Type = ObjectType.SOAPPAYLOADMETHOD;
            if (result.Result == ComparisonResult.Equal)

            {
                CompareProps<bool>("IsSystemObject", result);
                CompareProps<MethodLoginType>("MethodLoginType", result);
                CompareProps<MethodXsdSchemaOption>("MethodXsdSchemaOption", result);
                CompareProps<ResultFormat>("ResultFormat", result);
                CompareString("Name", result, options);
                CompareString("SqlMethod", result, options);
            }
            return result;
        }
    }
}
