/*
 * Records the required order of child element types under each known parent type. It also computes
 * where a new child must go so that this order holds. DocumentElement calls ParentHasChild first
 * and calls GetInsertionIndex only when that returns true. Children whose types are not in a
 * parent's list are ignored when positions are computed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Wordprocessing;
using Telririo.Common.PrintingX.Document.CellWriter;
using Telririo.Common.PrintingX.Document.Elements.Table;
using Table = DocumentFormat.OpenXml.Wordprocessing.Table;

namespace Telririo.Common.PrintingX.Document
{
    public class DocumentNodeHierachy
    {
        /// <summary>
        /// Keys are parent types, and each list gives the ordered child types. A parent with an
        /// empty list, or no entry at all, makes ParentHasChild return false, so new children of
        /// that parent go to the front.
        /// </summary>
        private static readonly Dictionary<Type, List<Type>> NODE_ORDER = new Dictionary<Type, List<Type>>
        {
            {
                typeof(Table),
                new List<Type>
                {
                    typeof(TableProperties),
                    typeof(TableGrid)
                }
            },

            {
                typeof(VerticalTable),
                new List<Type>
                {
                    typeof(TableProperties),
                    typeof(TableGrid)
                }
            },

            {
                typeof(TableProperties),
                new List<Type>
                {
                    typeof(TableStyle),
                    typeof(TableWidth),
                    typeof(TableIndentation),
                    typeof(TableBorders),
                    typeof(TableCellMarginDefault),
                    typeof(TableLook)
                }
            },

            {
                typeof(Paragraph),
                new List<Type>
                {
                    typeof(ParagraphProperties),
                    typeof(Run)
                }
            },

            {
                typeof(ParagraphProperties),
                new List<Type>
                {
                    typeof(Justification),
                }
            },
            {
                typeof(Justification),
                new List<Type>
                {
                }
            },

            {
                typeof(TableCellMarginDefault),
                new List<Type>
                {
                    typeof(TableCellLeftMargin),
                    typeof(TableCellRightMargin)
                }
            },

            {
                typeof(TableCellLeftMargin),
                new List<Type>
                {
                }
            },

            {
                typeof(TableCellRightMargin),
                new List<Type>
                {
                }
            },

            {
                typeof(Run),
                new List<Type>
                {
                    typeof(RunProperties),
                    typeof(Text)
                }
            },

            {
                typeof(RunProperties),
                new List<Type>()
            },

            {
                typeof(Cell),
                new List<Type>
                {
                    typeof(ParagraphProperties),
                    typeof(TableCellProperties),
                    typeof(Paragraph)
                }
            },

            {
                typeof(TableCellProperties),
                new List<Type>
                {
                    typeof(TableCellWidth)
                }
            }
        };


        public static bool ParentHasChild(Type parentType, Type childType)
        {
            // Returns true only when the parent is a key and its list names the child type
            // exactly.
            if (NODE_ORDER.ContainsKey(parentType))
            {
                var orderedTypes = NODE_ORDER[parentType];
                return orderedTypes.Contains(childType);
            }

            return false;
        }

        /// <summary>
        /// Precondition: parentType must be a key and targetType must be in its list. An unknown
        /// key makes the indexer throw KeyNotFoundException. The method looks for the nearest
        /// listed predecessor that is present and inserts after it. Example: for TableProperties
        /// with children [TableStyle, TableBorders], inserting TableWidth checks TableStyle, finds
        /// it at 0, and returns 1.
        /// </summary>
        public static int GetInsertionIndex(Type parentType, List<OpenXmlElement> children, Type targetType)
        {
            var orderedTypes = NODE_ORDER[parentType];
            var beforeTypes = orderedTypes.TakeWhile(t => t != targetType).Reverse();
            foreach (var type in beforeTypes)
            {
                // When several children share this type, the index is taken after the first of
                // them.
                if (ChildrenContainsType(children, type))
                {
                    return IndexOfType(children, type) + 1;
                }
            }

            // If no predecessor is present, the method inserts before the nearest listed
            // successor. Skip(1) drops the target type itself. Example: for a Paragraph with
            // children [Run, Run], inserting ParagraphProperties finds Run at 0 and returns 0.
            var afterTypes = orderedTypes.SkipWhile(t => t != targetType).Skip(1);
            foreach (var type in afterTypes)
            {
                if (ChildrenContainsType(children, type))
                {
                    return IndexOfType(children, type);
                }
            }

            // When no listed neighbour is present, the new child is appended.
            return children.Count;
        }

        private static bool ChildrenContainsType(List<OpenXmlElement> children, Type orderedType)
        {
            // Matches the exact runtime type only; subclasses of orderedType do not count.
            return children.Any(c => c.GetType() == orderedType);
        }

        private static int IndexOfType(List<OpenXmlElement> children, Type type)
        {
            return children.IndexOf(children.First(c => c.GetType() == type));
        }
    }
}
