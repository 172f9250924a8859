/*
 * Builds a difference group's display text by filling the placeholders of its description with
 * text taken from the XML around the differing node. Each selector is an absolute path without
 * indexes, and the node's own path is rebuilt in the same form. The shared leading segments of the
 * two paths are found, the walk climbs from the node to that shared ancestor, and then it descends
 * along the rest of the selector. A root element prefix such as "p:" is stripped from built paths
 * and added back only on a step taken from the document itself.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Telririo.Tools.sX.Comparer.Report.Configuration.Api;

namespace Telririo.Tools.sX.Comparer.Report.Converter
{
  public class DifferenceGroupDescriptionProvider : IDifferenceGroupDescriptionProvider
  {
    public string ProvideDescription(XmlNode node, IDifferencesGroup differencesGroup)
    {
      // With no selectors the description is returned as it is, so braces in it are never read as
      // format items.
      var selectors = differencesGroup.DescriptionXPathSelectors.ToList();
      if (selectors.Count == 0)
      {
        return differencesGroup.Description;
      }

      // Resolved texts fill {0}, {1} and so on in selector order; a selector whose shared ancestor
      // lies above the top of the tree contributes an empty string.
      var args = selectors
        .Select(s => FindDescriptionPart(node, s))
        .ToArray();
      return string.Format(differencesGroup.Description, args);
    }

    private string FindDescriptionPart(XmlNode node, string selectorXPath)
    {
      var nodeXPath = GetXPathWithoutIndexes(node);
      if (nodeXPath == selectorXPath)
        return node.InnerText;

      // Example: node path "/Root/Item/Value" and selector "/Root/Item/Name" share "/Root/Item",
      // so the walk climbs one level to Item and then selects its Name child.
      var commonPartOfXPaths = GetCommonPartOfXPaths(nodeXPath, selectorXPath);
      var objectNode = GetObjectXmlNodeFromParentTree(node, nodeXPath, commonPartOfXPaths);
      if (objectNode == null)
        return string.Empty;

      objectNode = GetXmlNodeBySelector(objectNode, selectorXPath, commonPartOfXPaths);
      return objectNode.InnerText;
    }

    private static string GetXPathWithoutIndexes(XmlNode node)
    {
      var xmlNodes = new List<XmlNode>() { node };
      var currentNode = node;
      var prefix = string.Empty;
      // Collects the node and its ancestors up to the root element; the prefix is taken only when
      // the ancestor just added has the document as parent, which is the root element.
      while (currentNode.ParentNode != null && currentNode.ParentNode.Name != "#document")
      {
        currentNode = currentNode.ParentNode;

        if (TryGetNamespacePrefix(currentNode.ParentNode, out var currentPrefix))
        {
          prefix = currentPrefix;
        }

        xmlNodes.Add(currentNode);
      }

      // Names are joined from the root down, and without a prefix they are used unchanged.
      return $"/{string.Join("/", xmlNodes.Select(c => string.IsNullOrEmpty(prefix) ? c.Name : c.Name.Replace(prefix, string.Empty)).Reverse())}";
    }

    private static XmlNode GetXmlNodeBySelector(XmlNode objectNode, string selectorXPath, string commonPartOfXPaths)
    {
      var selector = selectorXPath.Substring(commonPartOfXPaths.Length);
      if (selector.StartsWith("/"))
        selector = selector.Substring(1);

      if (string.IsNullOrEmpty(selector))
        return objectNode;

      var selectorParts = selector.Split('/');
      foreach (var part in selectorParts)
      {
        var xPath = part;
        if (TryGetNamespacePrefix(objectNode, out var prefix))
        {
          xPath = prefix + part;
        }

        var nodeList = objectNode.SelectNodes(xPath);
        // Each step must match exactly one child; no match or several matches throws.
        if (nodeList is null || nodeList.Count != 1)
          throw new System.InvalidOperationException("Wrong selectorXPath");

        objectNode = nodeList[0];
      }

      return objectNode;
    }

    private static XmlNode GetObjectXmlNodeFromParentTree(XmlNode node, string xpath, string commonPartOfXPaths)
    {
      XmlNode objectNode = node;
      var nodeXPathDiff = xpath.Substring(commonPartOfXPaths.Length);
      // Each '/' beyond the common part is one level to climb, so "/Value" climbs 1. With no
      // common part the whole path counts, so "/Root/Item/Value" climbs 3 and ends at the
      // document. Climbing past the top gives null.
      var levelsDifference = nodeXPathDiff.Count(t => t == '/');

      for (var i = 0; i < levelsDifference; i++)
      {
        objectNode = objectNode?.ParentNode;
      }

      return objectNode;
    }

    private string GetCommonPartOfXPaths(string xpath, string selectorXPath)
    {
      var nodeXPathParts = xpath.Substring(startIndex: 1).Split('/'); // the xpath starts from / so the first element will be empty
      if (selectorXPath.StartsWith("/"))
        selectorXPath = selectorXPath.Substring(startIndex: 1);

      var selectorXPathParts = selectorXPath.Split('/');
      var commonPath = string.Empty;
      // Segments are compared from the left and the loop stops at the first mismatch, so
      // "/Root/A/X" and "/Root/B/X" share only "/Root"; differing first segments give an empty
      // string.
      for (var i = 0; i < nodeXPathParts.Length && i < selectorXPathParts.Length; i++)
      {
        if (nodeXPathParts[i] == selectorXPathParts[i])
        {
          commonPath += $"/{nodeXPathParts[i]}";
        }
        else
        {
          break;
        }
      }

      return commonPath;
    }

    private static bool TryGetNamespacePrefix(XmlNode xmlNode, out string prefix)
    {
      prefix = string.Empty;
      // Only a document can yield a prefix; an element argument returns false.
      if (!(xmlNode is XmlDocument  xmlDocument))
      {
        return false;
      }

      return TryGetNamespacePrefix(xmlDocument, out prefix);
    }

    private static bool TryGetNamespacePrefix(XmlDocument xmlDocument, out string prefix)
    {
      prefix = string.Empty;
      var documentElementPrefix = xmlDocument.DocumentElement?.Prefix;
      if (string.IsNullOrEmpty(documentElementPrefix))
      {
        return false;
      }

      // The document element's prefix plus a colon, such as "p:", ready to be put in front of a
      // path step.
      prefix = $"{documentElementPrefix}:";
      return true;
    }
  }
}
