using DocumentFormat.OpenXml;

namespace Telririo.Common.PrintingX.Document
{
    /// <summary>
    /// Sizes in twentieths of a point (dxa); for example A4 width 11906 / 1440 is about 8.27
    /// inches.
    /// </summary>
    public class PageSize
    {
        ///<remarks> Values are in points, 1/20th of a point </remarks>
        public static PageSize A3 => new PageSize {Width = 16838, Height = 23811};

        ///<remarks> Values are in points, 1/20th of a point </remarks>
        public static PageSize A4 => new PageSize {Width = 11906, Height = 16838};

        ///<remarks> Values are in points, 1/20th of a point </remarks>
        public static PageSize A5 => new PageSize {Width = 8391, Height = 11906};

        ///<remarks> Values are in points, 1/20th of a point </remarks>
        public static PageSize Letter => new PageSize {Width = 12240, Height = 15840};

        /// <summary>
        /// The setters are internal, so outside callers can only use the presets.
        /// </summary>
        public uint Width { get; internal set; }

        public uint Height { get; internal set; }

        internal PageSize()
        {
        }

        internal static DocumentFormat.OpenXml.Wordprocessing.PageSize ToOpenXmlPageSize(PageSize size)
        {
            return new DocumentFormat.OpenXml.Wordprocessing.PageSize {Width = size.Width, Height = size.Height};
        }
    }
}
