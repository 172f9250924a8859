/*
 * A file image source that, after its file is deleted, also deletes the file's directory once no
 * files are left in it. Failures while deleting the directory are logged, not thrown.
 */
using System;
using System.IO;
using System.Linq;
using Telririo.Common.Logging;

namespace Telririo.Common.PrintingX.Model
{
    public sealed class DirectoryFilePrintImageSource : FilePrintImageSource
    {
        private readonly LogService _logService = new LogService(typeof(DirectoryFilePrintImageSource));

        public DirectoryFilePrintImageSource(string imagePath) : base(imagePath)
        {
        }

        /// <summary>
        /// Runs only when Dispose was not called, because the base Dispose suppresses finalization.
        /// </summary>
        ~DirectoryFilePrintImageSource()
        {
            DeleteEmptyRootDirectory();
        }

        public override void Dispose()
        {
            // The base class deletes the image file first, so the directory may be empty when it
            // is checked.
            base.Dispose();
            DeleteEmptyRootDirectory();
        }

        private void DeleteEmptyRootDirectory()
        {
            if (string.IsNullOrEmpty(_imagePath))
            {
                _logService.Error("Source image was not found.");
                return;
            }

            FileInfo file = new FileInfo(_imagePath);
            // Only files are counted. The recursive delete also removes any subdirectories that
            // hold no files at the top level.
            if (file.Directory != null && Directory.Exists(file.Directory.FullName) &&
                !Directory.GetFiles(file.Directory.FullName).Any())
            {
                try
                {
                    Directory.Delete(file.Directory.FullName, true);
                }
                catch (Exception e)
                {
                    _logService.Warn("Directory of image sources was not deleted correctlly.", e);
                }
            }
        }
    }
}
