/*
 * Adds XPath selection that resolves namespace prefixes through the NamespaceManager of the
 * RdlDocument a node belongs to. Nodes from any other document cause an ApplicationException.
 */
using System;
using System.Xml;

namespace SelsaRen.Comply.Reports.Util.Rdl
{
	public static class Extensions
	{
		public static XmlNodeList SelectNodesRdl(this XmlNode node, string xpath)
		{
			// A document node has no OwnerDocument, so the node itself is tried as the
			// RdlDocument.
			var doc = node.OwnerDocument == null ? node as RdlDocument : node.OwnerDocument as RdlDocument;
			if (doc != null) return node.SelectNodes(xpath, doc.NamespaceManager);
			throw new ApplicationException("Document isn't an instance of RdlDocument");
		}

		public static XmlNode SelectSingleNodeRdl(this XmlNode node, string xpath)
		{
			var doc = node.OwnerDocument == null ? node as RdlDocument : node.OwnerDocument as RdlDocument;
			if (doc != null) return node.SelectSingleNode(xpath, doc.NamespaceManager);

			throw new ApplicationException("Document isn't an instance of RdlDocument");
		}
	}
}
