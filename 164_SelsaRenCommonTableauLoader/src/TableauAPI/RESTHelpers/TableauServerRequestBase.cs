using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Xml;

namespace SelsaRen.Common.TableauAPI.RESTHelpers
{
    /// <summary>
    /// Sending and reading of REST requests; answers are XML in the Tableau API namespace.
    /// </summary>
    public abstract class TableauServerRequestBase
    {
        public const string XmlNamespace = "http://tableau.com/api";

        protected static void AssertTemplateFullyReplaced(string text)
        {
            if (text.Contains("{{"))
                throw new InvalidOperationException("A request template still holds a placeholder: " + text);
        }

        protected static void SendPostContents(WebRequest webRequest, string body)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(body);
            webRequest.Method = "POST";
            webRequest.ContentType = "application/xml; charset=utf-8";
            webRequest.ContentLength = bytes.Length;
            using (Stream stream = webRequest.GetRequestStream())
            {
                stream.Write(bytes, 0, bytes.Length);
            }
        }

        protected static XmlDocument GetWebResponseAsXml(WebResponse webResponse)
        {
            var document = new XmlDocument();
            using (webResponse)
            using (Stream stream = webResponse.GetResponseStream())
            {
                document.Load(stream);
            }

            return document;
        }

        protected static XmlNamespaceManager CreateNamespaceManager(XmlDocument document)
        {
            var manager = new XmlNamespaceManager(document.NameTable);
            manager.AddNamespace("iwsOnline", XmlNamespace);
            return manager;
        }

        protected static WebRequest CreateLoggedInWebRequest(string url, TableauServerSignIn signIn)
        {
            var webRequest = WebRequest.Create(url);
            webRequest.Method = "GET";
            webRequest.Headers.Add("X-Tableau-Auth", signIn.LogInAuthToken);
            return webRequest;
        }

        protected static XmlDocument GetXml(string url, TableauServerSignIn signIn)
        {
            return GetWebResponseAsXml(CreateLoggedInWebRequest(url, signIn).GetResponse());
        }

        protected static byte[] GetBytes(string url, TableauServerSignIn signIn)
        {
            using (WebResponse response = CreateLoggedInWebRequest(url, signIn).GetResponse())
            using (Stream stream = response.GetResponseStream())
            using (var memory = new MemoryStream())
            {
                stream.CopyTo(memory);
                return memory.ToArray();
            }
        }

        /// <summary>
        /// Reads every page of a list: each answer tells the total count in its pagination element.
        /// </summary>
        protected static List<XmlElement> GetAllPages(Func<int, string> urlOfPage, TableauServerSignIn signIn, string itemXPath)
        {
            var items = new List<XmlElement>();
            for (int page = 1; ; page++)
            {
                XmlDocument document = GetXml(urlOfPage(page), signIn);
                XmlNamespaceManager manager = CreateNamespaceManager(document);
                XmlNodeList nodes = document.SelectNodes(itemXPath, manager);
                foreach (XmlElement node in nodes)
                {
                    items.Add(node);
                }

                var pagination = document.SelectSingleNode("//iwsOnline:pagination", manager) as XmlElement;
                int total;
                if (pagination == null || nodes.Count == 0 || !int.TryParse(pagination.GetAttribute("totalAvailable"), out total) || items.Count >= total)
                    return items;
            }
        }

        protected static string Attribute(XmlElement element, string name)
        {
            return element != null && element.HasAttribute(name) ? element.GetAttribute(name) : null;
        }

        protected static XmlElement Child(XmlElement element, string name)
        {
            foreach (XmlNode node in element.ChildNodes)
            {
                if (node is XmlElement child && child.LocalName == name)
                    return child;
            }

            return null;
        }
    }
}
