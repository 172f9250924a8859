/*
 * Accepts a sop file only if its data opens as a zip archive with an entry whose name ends with
 * TableOfContent.bin; otherwise ReadFile throws TelririoException.
 */
using System;
using System.IO;
using Ionic.Zip;
using Telririo.Common.ExceptionHandling;
using Telririo.Framework.Files;

namespace Telririo.Shared.Files.Types.SopFiles
{
    public class SopMetaFile : TelririoBaseFile
    {
        public SopMetaFile(InMemoryFile inMemoryFile) : base(inMemoryFile)
        {
            _log.InfoFormat("Open file as sop file {0}", inMemoryFile.FileName);
        }

        protected override void ReadFile()
        {
            // Only entry names are inspected here; the password is set on the archive, but no
            // entry is extracted.
            using (var zipFile = ZipFile.Read(new MemoryStream(InMemoryFile.Data)))
            {
                zipFile.Password = PW;
                foreach (var entry in zipFile.Entries)
                {
                    if (entry.FileName.EndsWith("TableOfContent.bin"))
                    {
                        return;
                    }
                }

                throw new TelririoException("Invalid sop file: table of content is missing.");
            }
        }
    }
}
