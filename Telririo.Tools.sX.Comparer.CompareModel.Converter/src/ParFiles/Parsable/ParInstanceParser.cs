/*
 * Decodes one instance's concatenated hex text into a fixed-size header and a text payload. The
 * hex is converted to bytes, and a ParInstanceDataReader reads the header fields in sequence. The
 * remaining bytes are then decoded with the given encoding as the payload.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Telririo.Tools.sX.Comparer.Localization.Resources;

namespace Telririo.Tools.sX.Comparer.CompareModel.Converter.ParFiles.Parsable
{
    internal static class ParInstanceParser
    {
        internal static (ParObjectHeader, ParObjectPayload) Parse(string data, Encoding encoding)
        {
            byte[] byteArray = ConvertHexStringToByteArray(data);

            var reader = new ParInstanceDataReader(byteArray) { Encoding = encoding };
            var header = ParseHeader(reader);
            var payload = ParsePayload(reader, encoding);

            return (header, payload);
        }
        
        private static ParObjectHeader ParseHeader(ParInstanceDataReader reader)
        {
            // Fields are read in initializer order, which is their byte layout: 26 bytes in all
            // (2+1+1+1+1+2+2+2+4+8+1+1). Fewer bytes make the reader throw
            // InvalidOperationException.
            return new ParObjectHeader
            {
                StructLength = reader.ReadUInt16(),
                ModuleNr = reader.ReadByte(),
                GroupNr = reader.ReadByte(),
                InstanceNr = reader.ReadByte(),
                VersionCount = reader.ReadByte(),
                VDFlags = reader.ReadUInt16(),
                Checksums = reader.ReadUInt16(),
                ToolInfo = reader.ReadUInt16(),
                LastChangeUTC = reader.ReadUInt32(),
                Editor = reader.ReadString(8),
                Source = reader.ReadByte(),
                Status = reader.ReadByte()
            };
        }

        private static ParObjectPayload ParsePayload(ParInstanceDataReader reader, Encoding encoding)
        {
            // Whatever follows the 26 header bytes is the payload, so an instance exactly 26 bytes
            // long gives an empty payload string.
            var content = reader.ReadToEnd();
            var stringData = encoding.GetString(content);

            return new ParObjectPayload(stringData);
        }

        private static byte[] ConvertHexStringToByteArray(string hex)
        {
            // Two hex digits are read from every even index, so "0A1F" gives {0x0A, 0x1F}. An odd
            // length makes the last Substring throw ArgumentOutOfRangeException, and a non-hex
            // digit throws FormatException.
            return Enumerable.Range(0, hex.Length)
                .Where(x => x % 2 == 0)
                .Select(x => Convert.ToByte(hex.Substring(x, 2), 16))
                .ToArray();
        }
    }
}
