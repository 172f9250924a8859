/*
 * Loads an image from a path and deletes that file when disposed or finalized. A missing file
 * yields null instead of an exception.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace Telririo.Common.PrintingX.Model
{
    public class FilePrintImageSource : IPrintImageSource
    {
        protected readonly string _imagePath;

        public FilePrintImageSource(string imagePath)
        {
            _imagePath = imagePath;
        }

        public bool IsEmpty => false;

        public Image RetrieveImage()
        {
            if (!FileExists)
            {
                return null;
            }

            return GetImageFromFile();
        }

        private bool FileExists => File.Exists(_imagePath);

        private Image GetImageFromFile()
        {
            // EMF and WMF files load as Metafile so their vector content is kept. Image.FromFile
            // locks the file until the image is disposed, so a Delete while the image is still
            // alive can throw.
            return IsMetaFile(_imagePath)
                ? new Metafile(_imagePath)
                : Image.FromFile(_imagePath);
        }

        private static bool IsMetaFile(string path)
        {
            FileInfo fileInfo = new FileInfo(path);
            string extension = fileInfo.Extension;
            // The extension comparison ignores case, so ".EMF" also counts as a metafile.
            return extension.Equals(".emf", StringComparison.InvariantCultureIgnoreCase) ||
                   extension.Equals(".wmf", StringComparison.InvariantCultureIgnoreCase);
        }

        public virtual void Dispose()
        {
            DisposeInternal();
            // Suppressing finalization stops the finalizer from repeating the delete later.
            GC.SuppressFinalize(this);
        }

        ~FilePrintImageSource()
        {
            // Errors are swallowed here, because an exception thrown from a finalizer would end
            // the process.
            try
            {
                DisposeInternal();
            }
            catch
            {
            }
        }

        private void DisposeInternal()
        {
            Delete();
        }

        private void Delete()
        {
            if (File.Exists(_imagePath))
            {
                File.Delete(_imagePath);
            }
        }
    }
}
