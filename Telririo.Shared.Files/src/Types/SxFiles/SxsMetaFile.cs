/*
 * Opens an sX file as the sxs variant and rejects it when the HLC information sets the advanced
 * flag.
 */
using Telririo.Framework.Files;
using Telririo.Shared.Files.Exceptions;

namespace Telririo.Shared.Files.Types.SxFiles
{
    public class SxsMetaFile : SxMetaFile
    {
        public SxsMetaFile(InMemoryFile inMemoryFile)
            : base(inMemoryFile)
        {
            _log.InfoFormat("Open file as sxs file {0}", inMemoryFile.FileName);
        }

        protected override void ReadFile()
        {
            base.ReadFile();
            // A file without an HLC base has no HlcInformation and passes this check.
            if (HlcInformation?.IsAdvanced == true)
            {
                throw new WrongFileTypeException("Not a SXS file: Advanced flag in hlc base is set");
            }
        }

    }
}
