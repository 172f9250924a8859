/*
 * Finds or creates a named element under a parent and returns it, so callers can nest further
 * elements under the result. A null parent or a blank name throws ArgumentNullException.
 */
using System;
using System.Linq;
using System.Xml.Linq;

namespace Telririo.Tools.sX.Comparer.Comparison
{
    internal static class XDocumentProcessor
    {
        public static XElement AddEmptyNodeToParentNodeIfNotExists(XElement parentNode, string nodeName)
        {
            if (parentNode == null)
            {
                throw new ArgumentNullException(nameof(parentNode));
            }

            if (String.IsNullOrWhiteSpace(nodeName))
            {
                throw new ArgumentNullException(nameof(nodeName));
            }

            // Descendants searches the whole subtree, so the first match at any depth in document
            // order is returned and nothing is added.
            var node = parentNode
                .Descendants(nodeName)
                .FirstOrDefault();

            if (node != null)
            {
                return node;
            }

            // A missing element is appended as the last direct child of the parent.
            var emptyNode = new XElement(nodeName);
            parentNode.Add(emptyNode);
            return emptyNode;
        }
    }
}
