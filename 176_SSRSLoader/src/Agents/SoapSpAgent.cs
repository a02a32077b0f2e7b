/*
 * Finds catalog items in one folder for SharePoint-integrated SOAP origins, where item paths may
 * be full URLs. It lower-cases the path and makes sure it ends with exactly one "/". Unlike the
 * SOAP agent, it does not convert separators or strip a leading one.
 */
using SSRSLoader.Agents.Base;
using SSRSLoader.Enums;
using SSRSLoader.Extensions;
using SSRSLoader.Factories;
using SSRSLoader.Helpers;
using SSRSLoader.Interfaces;
using System;
using System.Linq;

namespace SSRSLoader.Agents
{
    public class SoapSpAgent : AgentBase
    {
        public SoapSpAgent(AgentConfiguration config) : base(config)
        {
        }

        public override ICatalogItemSet GetCatalogItemsByPath(string path)
        {
            var ret = AllCatalogItems;
            if (path.IsNullOrWhiteSpace()) { return ret; }

            path = path.ToLower();          

            if (path.EndsWith(CatalogItemSoapSpPathHelper.SEPARATOR.ToString()))
            {
                path = path.Substring(0, path.Length - 1);
            }

            path += CatalogItemSoapSpPathHelper.SEPARATOR.ToString();
            return new CatalogItemSet(ret.Where(i =>
            {
                return i.Path.ToLower() == path + i.Name.ToLower() ||
                       i.Path.ToLower() == "https://" + path + i.Name.ToLower() ||
                       i.Path.ToLower() == "http://" + path + i.Name.ToLower();
            }));
        }
    }
}
