/*
 * Holds the cell alignment that SimpleTable applies to every cell, which is centered unless
 * changed.
 */
namespace Telririo.Common.PrintingX.Document.Elements.SimpleTable
{
    public class SimpleTableStyle
    {
        public ContentAlignment Alignment { get; set; }

        public SimpleTableStyle()
        {
            Alignment = ContentAlignment.Centered;
        }
    }
}
