using System;
using System.Collections.Generic;
using System.Data.Entity.Core.EntityClient;
using System.Linq;
using LinqKit.Core;
using SelsaRen.Manage.CRD;
using SelsaRen.Manage.Shared.Filters;
using Xunit;

namespace Manage.Tests
{
    public class CentralRepositoryTests
    {
        private static string EntityConnectionString()
        {
            var builder = new EntityConnectionStringBuilder();
            builder.Metadata = "res://*/CentralRepositoryModel.csdl|res://*/CentralRepositoryModel.ssdl|res://*/CentralRepositoryModel.msl";
            builder.Provider = "System.Data.SqlClient";
            builder.ProviderConnectionString = "Data Source=127.0.0.1,1;Initial Catalog=SelsaRenManage;Integrated Security=True;Connect Timeout=1";
            return builder.ToString();
        }

        [Fact]
        public void ContextLoadsItsModelAndMapsEachSetToItsTable()
        {
            using (var container = new CentralRepositoryModelContainer(EntityConnectionString()))
            {
                string alerts = container.alertSQLs.Where(a => a.job_info_id == 3).ToString();
                Assert.Contains("FROM [dbo].[alert]", alerts);
                Assert.Contains("[job_info_id]", alerts);
                Assert.Contains("FROM [dbo].[job_info]", container.job_infoSQL.ToString());
                Assert.Contains("FROM [dbo].[activities]", container.activitiesSQLs.ToString());
                Assert.Contains("FROM [dbo].[health_check]", container.health_checkSQL.ToString());
            }
        }

        [Fact]
        public void AlertFilterExpressionsSelectByJobAndAge()
        {
            var alerts = new List<alertSQL>
            {
                new alertSQL { Id = 1, job_info_id = 7, time = DateTime.Now.AddDays(-1) },
                new alertSQL { Id = 2, job_info_id = 7, time = DateTime.Now.AddDays(-10) },
                new alertSQL { Id = 3, job_info_id = 8, time = DateTime.Now.AddHours(-1) },
                new alertSQL { Id = 4, job_info_id = null, time = DateTime.Now.AddHours(-2) }
            };

            Func<AlertFilter, int[]> select = f => alerts.Where(ExpressionBuilder.BuildAlertsFilterExpression(f).Compile()).Select(a => a.Id).ToArray();

            Assert.Equal(new[] { 1, 2, 3, 4 }, select(null));
            Assert.Equal(new[] { 1, 2, 3, 4 }, select(new AlertFilter()));
            Assert.Equal(new[] { 1, 2 }, select(new AlertFilter { JobInfoId = 7 }));
            Assert.Equal(new[] { 1, 3, 4 }, select(new AlertFilter { LastNDays = 7 }));
            Assert.Equal(new[] { 1 }, select(new AlertFilter { JobInfoId = 7, LastNDays = 7 }));

            // the repository's form: the expanded filter becomes the alert query's WHERE clause
            using (var container = new CentralRepositoryModelContainer(EntityConnectionString()))
            {
                string sql = container.alertSQLs.AsExpandable().Where(ExpressionBuilder.BuildAlertsFilterExpression(new AlertFilter { JobInfoId = 7, LastNDays = 7 })).ToString();
                Assert.Contains("[job_info_id]", sql);
                Assert.Contains("[time] >", sql);
            }
        }
    }
}
