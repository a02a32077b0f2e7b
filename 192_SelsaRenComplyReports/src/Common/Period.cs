/*
 * Holds an optional date range for a start-time filter; either bound may be null, and
 * ParameterValue treats the range as empty only when both are.
 */
namespace SelsaRen.Comply.Reports.Common
{
    using System;
    using System.Data.SqlClient;
    using SelsaRen.Comply.Crd.Api;
    using SelsaRen.Comply.Reports.Common.Enums;
    using SelsaRen.Comply.Reports.Shared;
    using SelsaRen.Comply.Reports.Shared.Columns;
    using SelsaRen.Comply.Shared;
    using SelsaRen.Comply.Shared.Types;

    public class Period
    {
        #region Properties

        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }

        #endregion
    }
}
