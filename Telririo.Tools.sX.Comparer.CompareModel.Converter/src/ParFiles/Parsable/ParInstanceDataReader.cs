/*
 * Multi-byte values are read most significant byte first. ReadBytes copies the next bytes,
 * advances the cursor and reverses them before BitConverter converts them. Strings and ReadToEnd
 * go one byte at a time, so their bytes keep file order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Telririo.Tools.sX.Comparer.CompareModel.Converter.ParFiles.Parsable
{
    /// <summary>
    /// Provides a way to read particular type values from certain position in underlying byte array.
    /// That position called reader's 'cursor'.
    /// There is no possibility to seek to a desired position, it's only possible to seek <i>forward</i> by reading values.
    /// </summary>
    public class ParInstanceDataReader
    {
        private readonly byte[] _data;

        /// <summary>
        /// Used only by ReadString; ParInstanceParser sets it to the file's encoding.
        /// </summary>
        public Encoding Encoding { get; set; } = Encoding.UTF8;

        private int _currentIndex = 0;

        public ParInstanceDataReader(byte[] data)
        {
            _data = data;
        }

        public byte ReadByte()
        {
            byte[] source = ReadBytes(1);
            return source[0];
        }

        public ushort ReadUInt16()
        {
            var source = ReadBytes(2);
            // On a little-endian machine the reversed bytes 01 02 give 0x0102, which is 258.
            return BitConverter.ToUInt16(source, 0);
        }

        public uint ReadUInt32()
        {
            var source = ReadBytes(4);
            return BitConverter.ToUInt32(source, 0);
        }

        public string ReadString(int length)
        {
            // A length of zero returns an empty string without moving the cursor.
            var bytes = new byte[length];

            for (int i = 0; i < length; i++)
            {
                bytes[i] = ReadByte();
            }

            return Encoding.GetString(bytes);
        }

        public byte[] ReadToEnd()
        {
            var bytes = new List<byte>();

            // The remaining count is fixed before the loop; when the cursor already sits at the
            // end, an empty array is returned.
            var remaining = _data.Length - _currentIndex;
            for (int i = 0; i < remaining; i++)
            {
                bytes.Add(ReadByte());
            }

            return bytes.ToArray();
        }

        private byte[] ReadBytes(int length)
        {
            // The bounds check comes before the cursor moves, so a failed read leaves the position
            // unchanged; for example, at index 25 of 26 bytes ReadUInt16 needs 27 bytes in total
            // and throws.
            if (_currentIndex + length > _data.Length)
            {
                throw new InvalidOperationException("Can not read data. End of memory stream reached.");
            }

            var source = new byte[length];

            for (int i = 0; i < length; i++)
            {
                source[i] = _data[_currentIndex + i];
            }

            _currentIndex += length;

            // Reversal turns file order into the order BitConverter expects for a big-endian
            // reading on a little-endian machine; a single byte is unaffected.
            Array.Reverse(source);

            return source;
        }
    }
}
