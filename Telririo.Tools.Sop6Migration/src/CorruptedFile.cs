/*
 * Repairs a migration input file in place before it is migrated. For a .soa zip archive, it reads
 * the TableOfContent.bin entry, sets its export type to METACOMPONENT, writes the entry back and
 * saves the archive.
 */
using Ionic.Zip;
using Telririo.Common.Exchange;
using Telririo.Base.Serializer;
using System.IO;
using System.Linq;

namespace Telririo.Tools.Sop6Migration
{
    class CorruptedFile
    {
        private readonly FileInfo _file;

        private CorruptedFile(FileInfo file)
        {
            _file = file;
        }

        public static CorruptedFile Open(FileInfo file)
        {
            return new CorruptedFile(file);
        }

        public void FixContent()
        {
            // The extension check is case-sensitive, so only a lowercase ".soa" is handled; every
            // other file is left untouched.
            if (_file.Extension == ".soa")
            {
                using (ZipFile zip = ZipFile.Read(_file.FullName))
                {
                    zip.Password = "ZIP_PASSWORD_PLACEHOLDER";
                    RepairSoaTableOfContent(zip);
                    zip.Save();
                }
            }
        }

        private static void RepairSoaTableOfContent(ZipFile zip)
        {
            // Takes the first entry whose name contains this text, so a copy in a subfolder also
            // matches; with no match, the archive is saved unchanged.
            ZipEntry tableOfContent = zip.Entries.FirstOrDefault(e => e.FileName.Contains("TableOfContent.bin"));
            if (tableOfContent != null)
            {
                using (MemoryStream ms = new MemoryStream())
                {
                    tableOfContent.Extract(ms);
                    // Extract leaves the stream at its end; without rewinding, the reader would
                    // see no data.
                    ms.Position = 0;
                    IBaseXmlSerializer serializer = SerializerFactory.GetXmlSerializer();
                    TableOfContent toc = serializer.ReadStream<TableOfContent>(ms);
                    toc.ExportFileTyp = ImExType.METACOMPONENT;
                    zip.UpdateEntry(tableOfContent.FileName, serializer.ObjectToByteArray(toc, typeof(TableOfContent)));
                }
            }
        }

    }
}
