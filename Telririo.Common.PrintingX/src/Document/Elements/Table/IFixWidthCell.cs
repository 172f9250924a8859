using DocumentFormat.OpenXml.Wordprocessing;

namespace Telririo.Common.PrintingX.Document.Elements.Table
{
    /// <summary>
    /// Interface for a cell with a fix width
    /// </summary>
    public interface IFixWidthCell
    {
        /// <summary>
        /// Gets the width
        /// </summary>
        double Width { get; }
    }
}
