/*
 * Three horizontal placements for content: left, centered or right.
 */
namespace Telririo.Common.PrintingX.Document.Elements
{
    public enum ContentAlignment
    {
        Left,
        Centered,
        Right
    }
}
