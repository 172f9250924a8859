/*
 * Loads a CPR metadata file into a CprInformation, first peeling off nested password-protected zip
 * layers. ReadFile calls ExtractXmlFile, which chooses a path by lowercased extension. Bytes of a
 * .xml file are used as they are. A .scx file is unzipped to its .scx entry, then to a .cpr entry,
 * then to a .cpx entry. A .cpr file is unzipped straight to its .cpx entry. Unzip returns the
 * first entry with the wanted extension, extracted with the fixed password, or null when no entry
 * matches.
 */
using System;
using System.IO;
using System.Linq;
using Ionic.Zip;
using Telririo.Framework.Files;
using Telririo.Shared.Files.Exceptions;

namespace Telririo.Shared.Files.Types.CprFiles
{
    public class CprMetaFile : TelririoBaseFile
    {
        private const string MASTERPASSWORD = "<zip-password>";

        /// <summary>
        /// Filled by ReadFile; internal so other types in the assembly can read the parsed values.
        /// </summary>
        internal CprInformation _information;

        public CprMetaFile(InMemoryFile inMemoryFile) : base(inMemoryFile)
        {
        }

        protected override void ReadFile()
        {
            var xmlData = ExtractXmlFile();

            _information = new CprInformation();
            _information.ExtractFromXml(xmlData);
        }

        private byte[] ExtractXmlFile()
        {
            // A name with no extension, or an unlisted one, skips every branch and returns the raw
            // data unchanged.
            var extension = Path.GetExtension(InMemoryFile.FileName)?.ToLower();

            // when achive xml extract otherwise use as is
            if (extension != ".xml")
            {
                byte[] data = null;

                // assume CPR is compressed
                if (extension == ".scx")
                {
                    // first extract scx content
                    var scxData = Unzip(InMemoryFile.Data, extension);
                    if (scxData == null)
                    {
                        throw new WrongFileTypeException("No valid scx file");
                    }

                    // A .scx whose inner archive has no .cpr entry is rejected rather than parsed.
                    var cprData = Unzip(scxData, ".cpr");
                    if (cprData != null)
                    {
                        // newer format cpr contain cpx
                        data = Unzip(cprData, ".cpx");
                    }
                    else
                        throw new WrongFileTypeException("Old version not supported");
                }
                // Not an else branch, but after the .scx branch the extension is still .scx, so
                // this test is false there.
                if (extension == ".cpr")
                {
                    data = Unzip(InMemoryFile.Data, ".cpx");
                }

                if (data != null)
                {
                    return data;
                }
            }
            return InMemoryFile.Data;
        }
 
        private byte[] Unzip(byte[] data, string targetFileExtension)
        {
            // The archive is disposed at method end, after the entry has been copied into its own
            // stream.
            using var zip = ZipFile.Read(new MemoryStream(data));

            var zipEntry = zip.Entries.FirstOrDefault(e => 
                Path.GetExtension(e.FileName)?.ToLower() == targetFileExtension);

            if (zipEntry != null)
            {
                var dataStream = new MemoryStream();
                zipEntry.ExtractWithPassword(dataStream, MASTERPASSWORD);
                dataStream.Position = 0;
                return dataStream.ToArray();
            }

            return null;
        }
    }
}
