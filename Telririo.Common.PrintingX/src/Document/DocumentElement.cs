/*
 * Finds or creates child elements in an Open XML tree and places each new child where
 * DocumentNodeHierachy's ordering table says it belongs. CreateNodeHierarchy walks a chain of two
 * or three child types and returns the deepest one. At each level it reuses the first existing
 * child of that type or creates a missing one. InsertNewNode picks the position: the front when
 * the parent has no children or the table has no order for that parent and child, otherwise the
 * index from GetInsertionIndex. The custom table element types are mapped to the Wordprocessing
 * Table so they share its ordering.
 */
using System;
using System.Linq;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Wordprocessing;
using Telririo.Common.PrintingX.Document.CellWriter;
using Telririo.Common.PrintingX.Document.Elements.Matrix;
using Telririo.Common.PrintingX.Document.Elements.SimpleTable;
using Telririo.Common.PrintingX.Document.Elements.Table;
using Telririo.Common.PrintingX.Document.Elements.TableLegend;
using Paragraph = DocumentFormat.OpenXml.Wordprocessing.Paragraph;
using Table = DocumentFormat.OpenXml.Wordprocessing.Table;
using Run = DocumentFormat.OpenXml.Wordprocessing.Run;

namespace Telririo.Common.PrintingX.Document
{
    public static class DocumentElement
    {
        /// <summary>
        /// Example: on a table, CreateNodeHierarchy&lt;TableProperties, TableWidth&gt;() first gets
        /// or creates TableProperties, then gets or creates TableWidth inside it, and returns that
        /// TableWidth.
        /// </summary>
        public static T2 CreateNodeHierarchy<T1, T2>(this OpenXmlElement elem)
            where T1 : OpenXmlElement
            where T2 : OpenXmlElement
        {
            elem = CreateIfNotExist<T1>(elem);
            elem = CreateIfNotExist<T2>(elem);
            return (T2) elem;
        }

        public static T3 CreateNodeHierarchy<T1, T2, T3>(this OpenXmlElement elem)
            where T1 : OpenXmlElement
            where T2 : OpenXmlElement
            where T3 : OpenXmlElement
        {
            elem = CreateIfNotExist<T1>(elem);
            elem = CreateIfNotExist<T2>(elem);
            elem = CreateIfNotExist<T3>(elem);
            return (T3) elem;
        }

        /// <summary>
        /// Only direct children are searched, and the first match wins when several exist.
        /// Activator.CreateInstance requires T to have a public parameterless constructor.
        /// </summary>
        public static T CreateIfNotExist<T>(OpenXmlElement elem) where T : OpenXmlElement
        {
            T containedNode = elem.Elements<T>().FirstOrDefault();
            if (containedNode == null)
            {
                T newNode = Activator.CreateInstance<T>();
                InsertNewNode(elem, newNode);
                return newNode;
            }

            return containedNode;
        }

        private static void InsertNewNode(OpenXmlElement parentElement, OpenXmlElement newNode)
        {
            // With no siblings there is no order to keep, so index 0 is always valid.
            if (parentElement.HasChildren == false)
            {
                parentElement.InsertAt(newNode, 0);
                return;
            }

            // The lookup uses the mapped type, so a custom table element follows the Table row of
            // the ordering table.
            var parentType = GetParentType(parentElement);
            if (DocumentNodeHierachy.ParentHasChild(parentType, newNode.GetType()) == false)
            {
                parentElement.InsertAt(newNode, 0);
                return;
            }

            // The snapshot list lets GetInsertionIndex compute indexes that match the parent's
            // current child positions.
            var children = parentElement.Elements().ToList();
            var insertionIndex = DocumentNodeHierachy.GetInsertionIndex(parentType, children, newNode.GetType());
            parentElement.InsertAt(newNode, insertionIndex);
        }

        /// <summary>
        /// Only exact matches on the four custom table classes, or a class whose direct base is
        /// TableBase, map to Table. A class two levels below TableBase keeps its own type.
        /// </summary>
        private static Type GetParentType(OpenXmlElement parentElement)
        {
            var parentType = parentElement.GetType();

            if (parentType == typeof(Elements.Table.Table) ||
                parentType == typeof(Elements.Matrix.Matrix) ||
                parentType == typeof(Elements.TableLegend.TableLegend) ||
                parentType == typeof(Elements.SimpleTable.SimpleTable) ||
                parentType.BaseType.Equals(typeof(Elements.Table.TableBase)))
            {
                return typeof(Table);
            }

            return parentType;
        }

        /// <summary>
        /// rootElemt 아래 T에 해당하는 요소를 제거합니다.
        /// </summary>
        public static void RemoveNodes<T>(this OpenXmlElement elem) where T : OpenXmlElement
        {
            // The list is built first so that removing elements does not change the sequence being
            // iterated.
            var removal = elem.Elements<T>().ToList();
            foreach (T t in removal)
            {
                t.Remove();
            }
        }
    }
}
