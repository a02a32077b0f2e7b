/*
 * Three setting value kinds: String is 0, Boolean is 1 and Integer is 2.
 */
using System;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.BIMonitoring
{
    public enum BIMonitoringSettingType
    {
        String,
        Boolean,
        Integer
    }
}
