using System;
using Telririo.Framework.Files;

namespace Telririo.Shared.Files.Types.SxFiles
{
    /// <summary>
    /// An sX advanced package (.sxa).
    /// </summary>
    public class SxaMetaFile : SxMetaFile
    {
        public SxaMetaFile(InMemoryFile inMemoryFile)
            : base(inMemoryFile)
        {
            _log.InfoFormat("Open file as sxa file {0}", inMemoryFile.FileName);
        }

        /// <summary>
        /// Loads the container, template, system parameters and hlc base; false when the package
        /// is not valid.
        /// </summary>
        public bool TryLoadSxGeneralData()
        {
            try
            {
                LoadSxGeneralData();
                return true;
            }
            catch (Exception exception)
            {
                _log.Error("Could not load sx file " + InMemoryFile.FileName, exception);
                return false;
            }
        }
    }
}
