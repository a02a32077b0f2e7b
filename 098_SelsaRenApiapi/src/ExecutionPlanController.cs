using System;
using System.IO;
using System.Reflection;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using SelsaRen.Monitor.Shared;
using SelsaRen.Common.Logging;
using SelsaRen.BusinessLayer.IManagers;
using SelsaRen.Monitor.Web.Model.PresentationModel.QueryPlan;
using SelsaRen.QueryExecutionPlan.DataModel.Enums;
using SelsaRen.QueryExecutionPlan.Interop.Diagram;
using SelsaRen.QueryExecutionPlan.ExecutionPlanModel.Props;
using Newtonsoft.Json;

namespace SelsaRen.Api.api
{
    /// <summary>
    /// Execution plan api collection
    /// </summary>
    [RoutePrefix("api/executionplan")]
    public class ExecutionPlanController : ApiController
    {
        private readonly IServersManager _serversManager;

        /// <summary>
        /// Execution plan controller constructor
        /// </summary>
        /// <param name="serversManager">Injected servers manager</param>
        public ExecutionPlanController(IServersManager serversManager)
        {
            _serversManager = serversManager;
        }

        /// <summary>
        /// Method returns JSON for execution plans
        /// </summary>
        /// <param name="queryPlanVm">Execution plan request values</param>
        [HttpPost]
        [Route("getExecPlanJSON")]
        public HttpResponseMessage GetExecutionPlanJSON(QueryPlanViewModel queryPlanVm)
        {
            object result = "NoData";

            try
            {
                PropertiesCollection.DefaultPath = FileSystem.MonitorQueryPlanAllpropertiesFullPath;

                var mode = ModeEnum.Default;
                var queryPlan = string.Empty;
                mode = ResolveLayoutMode(queryPlanVm.LayoutMode);

                queryPlan = _serversManager.GetQueryPlanText(queryPlanVm);

                if (queryPlan != null)
                {
                    result = JsonConvert.DeserializeObject(Diagram.GenerateExecutionPlanJson(queryPlan, mode, queryPlanVm.Rotation, queryPlanVm.FavoriteProperty));
                }
            }
            catch (Exception e)
            {
                Logger.Exception(e);
            }

            return CreateResponse(result);
        }

        /// <summary>
        /// Returns deadlock json from basic sample file
        /// </summary>
        [HttpGet]
        [Route("getDeadlockGraphJSON")]
        public HttpResponseMessage GetDeadlockGraphJSON()
        {
            var result = ReadJson("deadlock_json.json");

            return CreateResponse(result);
        }

        /// <summary>
        /// Create http response
        /// </summary>
        /// <param name="result">content</param>
        protected HttpResponseMessage CreateResponse(object result)
        {
            return this.Request.CreateResponse(HttpStatusCode.OK, result);
        }

        /// <summary>
        /// Reads json file
        /// </summary>
        /// <param name="name">File name</param>
        private object ReadJson(string name)
        {
            Assembly assembly = Assembly.GetExecutingAssembly();
            string resourceName = $"SelsaRen.Api.JSON.{name}";

            using (Stream stream = assembly.GetManifestResourceStream(resourceName))
            using (StreamReader reader = new StreamReader(stream))
            {
                return JsonConvert.DeserializeObject(reader.ReadToEnd());
            }
        }

        /// <summary>
        /// Get mode enum value by descripion string
        /// </summary>
        /// <param name="mode">Mode name</param>
        private ModeEnum ResolveLayoutMode(string mode)
        {
            switch (mode)
            {
                case ("Default"):
                    return ModeEnum.Default;
                case ("Alternate"):
                    return ModeEnum.Alternate;
                case ("Center"):
                    return ModeEnum.Center;
                case ("V-mirror"):
                    return ModeEnum.VMirror;
                default:
                    return ModeEnum.Default;
            }
        }

        /// <summary>
        /// Writes temp sql plan to the file
        /// </summary>
        /// <param name="sqlPlan">Sql plan xml</param>
        private void WriteTempSqlPlan(string sqlPlan)
        {
            File.WriteAllText(FileSystem.SqlPlanFile, sqlPlan);
        }

        /// <summary>
        /// Reads temp sql plan from the file
        /// </summary>
        private string ReadTempSqlPlan()
        {
            string result = string.Empty;

            if (File.Exists(FileSystem.SqlPlanFile))
            {
                result = File.ReadAllText(FileSystem.SqlPlanFile);
            }

            return result;
        }
    }
}
