/*
 * Picks a reader for a file by its lowercased extension, reads the file at once and records its
 * type. Known extensions fix the type before reading. Any other extension is read as a SIP file,
 * whose type comes from the content that Read filled in. An exception from Read leaves the
 * constructor, so a constructed instance always holds a file that read without error.
 */
using System.IO;
using Telririo.Framework.Files;
using Telririo.Shared.Files.Types.CprFiles;
using Telririo.Shared.Files.Types.SipFiles;
using Telririo.Shared.Files.Types.SopFiles;
using Telririo.Shared.Files.Types.SxFiles;

namespace Telririo.Shared.Files
{
    /// <summary>
    /// Tells a file's type from its extension and reads it as that type. ValidatedFile is the read
    /// file; a file that does not read as its type throws here.
    /// </summary>
    public class TelririoFile
    {
        public TelririoFileType Type { get; }

        public TelririoBaseFile ValidatedFile { get; }

        public TelririoFile(InMemoryFile inMemoryFile)
        {
            // GetExtension keeps the dot, so "Plan.SXA" gives ".sxa". A name without an extension
            // gives an empty string and falls to the default case.
            switch (Path.GetExtension(inMemoryFile.FileName)?.ToLower())
            {
                case ".sxs":
                    Type = TelririoFileType.Sxs;
                    ValidatedFile = new SxsMetaFile(inMemoryFile);
                    break;
                case ".sxa":
                    Type = TelririoFileType.SxA;
                    ValidatedFile = new SxaMetaFile(inMemoryFile);
                    break;
                case ".sop":
                case ".sop6":
                    Type = TelririoFileType.Sop;
                    ValidatedFile = new SopMetaFile(inMemoryFile);
                    break;
                case ".soa":
                    Type = TelririoFileType.Soa;
                    ValidatedFile = new SopMetaFile(inMemoryFile);
                    break;
                case ".scx":
                case ".cpr":
                    Type = TelririoFileType.Scx;
                    ValidatedFile = new CprMetaFile(inMemoryFile);
                    break;
                default:
                    // Type keeps its default here and is set only after Read, from the SIP
                    // content.
                    ValidatedFile = new SipMetaFile(inMemoryFile);
                    break;
            }

            ValidatedFile.Read();

            if (ValidatedFile is SipMetaFile sipFile)
            {
                Type = ToFileType(sipFile._sipInformation.Type);
            }
        }

        /// <summary>
        /// Any SIP type not listed here, known or not, counts as a plain Sip file.
        /// </summary>
        private static TelririoFileType ToFileType(SipType sipType)
        {
            switch (sipType)
            {
                case SipType.KnotenOtec:
                    return TelririoFileType.XmlOcit;
                case SipType.SupplyXml:
                    return TelririoFileType.XmlSupply;
                case SipType.KnotenControl:
                    return TelririoFileType.XmlKnoten;
                case SipType.Unknown:
                    return TelririoFileType.Unknown;
                default:
                    return TelririoFileType.Sip;
            }
        }
    }
}
