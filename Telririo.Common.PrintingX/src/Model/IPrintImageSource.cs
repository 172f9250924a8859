using System;
using System.Drawing;

namespace Telririo.Common.PrintingX.Model
{
    /// <summary>
    /// Abstraction of an image to be printed.
    /// </summary>
    public interface IPrintImageSource : IDisposable
    {
        /// <summary>
        /// Indicates that no image information are actually available.
        /// </summary>
        Boolean IsEmpty { get; }

        /// <summary>
        /// Retrieves the native image from the underlying source.
        /// </summary>
        /// <returns>The native image.</returns>
        Image RetrieveImage();
    }
}
