/*
 * Wraps an image factory delegate. Each RetrieveImage call invokes the factory again, and Dispose
 * releases nothing.
 */
using System;
using System.Drawing;

namespace Telririo.Common.PrintingX.Model
{
    public sealed class PrintImageSource : IPrintImageSource
    {
        private readonly Func<Image> _imageFactory;

        public bool IsEmpty => false;

        public PrintImageSource(Func<Image> imageFactory)
        {
            _imageFactory = imageFactory;
        }

        public Image RetrieveImage()
        {
            return _imageFactory.Invoke();
        }

        public void Dispose()
        {
        }
    }
}
