/*
 * Builds in memory the byte archives that the tests feed to the converters. Zip packs named
 * entries with DotNetZip, optionally under a password. Sxa nests an inner container zip, the hlc
 * base and system XML and any extra entries into one outer zip. ParInstance renders one par object
 * instance as a header plus payload in hex text lines, and WriteTemp puts bytes on disk when a
 * test needs a path.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Ionic.Zip;

namespace Telririo.Tests
{
    /// <summary>
    /// Makes the archives the tests read: SXA packages, sop projects and plain zips.
    /// </summary>
    internal static class TestArchives
    {
        /// <summary>
        /// The default hlc base holds one signal group and one detector; tests edit it by string
        /// replacement to create differences.
        /// </summary>
        public const string HlcBase = "<IntersectionVersion EditorOfIntersection=\"alice\" EditingDateOfIntersection=\"2024-01-02T10:00:00\" PlanningNumber=\"7\" ConfigurationNumber=\"3\" BuildNumber=\"5\">"
                                      + "<Name>Main Street</Name><GuiNo>12</GuiNo><ModelVersion>13</ModelVersion><IsAdvanced>true</IsAdvanced>"
                                      + "<SignalGroupList><No>1</No><Name>K1</Name><Length>10</Length></SignalGroupList>"
                                      + "<DetectorList><No>1</No><Name>D1</Name></DetectorList></IntersectionVersion>";

        public const string HlcSystem = "<System><CenterCommunication><OCIT><ICNo>42</ICNo><CCNo>7</CCNo></OCIT></CenterCommunication><Hostname>fg42</Hostname></System>";

        public static byte[] Zip(IDictionary<string, byte[]> entries, string password = null)
        {
            using (var zip = new ZipFile())
            using (var stream = new MemoryStream())
            {
                // The password is set before the entries are added so that it applies to each of
                // them; a null password adds them unencrypted.
                zip.Password = password;
                foreach (var entry in entries)
                {
                    zip.AddEntry(entry.Key, entry.Value);
                }

                // The archive is saved into the memory stream and copied out before either is
                // disposed.
                zip.Save(stream);
                return stream.ToArray();
            }
        }

        public static byte[] Text(string text) => Encoding.UTF8.GetBytes(text);

        /// <summary>
        /// An SXA package: the container with the template and the given container entries, the
        /// hlc base and system parameters, and the given outer entries.
        /// </summary>
        public static byte[] Sxa(IDictionary<string, byte[]> outer = null, IDictionary<string, byte[]> container = null, bool withTemplate = true, string hlcBase = HlcBase, string password = null)
        {
            // The caller's container dictionary is copied, so adding the template never changes
            // it.
            var containerEntries = new Dictionary<string, byte[]>(container ?? new Dictionary<string, byte[]>());
            if (withTemplate)
            {
                // The template is set by key, so it replaces any container entry of the same name.
                containerEntries["IntersectionVersion.sot"] = Text("template");
            }

            var entries = new Dictionary<string, byte[]>
            {
                ["container.zip"] = Zip(containerEntries, "<container-password>"),
                ["hlc_system.xml"] = Text(HlcSystem)
            };
            // A null hlc base leaves hlc_base.xml out of the package.
            if (hlcBase != null)
            {
                entries["hlc_base.xml"] = Text(hlcBase);
            }
            // Outer entries are applied last, so they can replace container.zip or either XML
            // file.
            foreach (var entry in outer ?? new Dictionary<string, byte[]>())
            {
                entries[entry.Key] = entry.Value;
            }

            return Zip(entries, password);
        }

        /// <summary>
        /// One par instance: the 26-byte big-endian header followed by the payload, as hex.
        /// </summary>
        public static string ParInstance(string objectName, int instance, string payload, byte status = 0)
        {
            var header = new List<byte>();
            // Writes the value big-endian into the given number of bytes and keeps only the low
            // bytes. For 30 in two bytes, shifts of 8 and 0 give 0x00 then 0x1E, and an instance
            // above 255 keeps only its low 8 bits.
            void Add(long value, int bytes) => header.AddRange(Enumerable.Range(0, bytes).Select(i => (byte)(value >> (8 * (bytes - 1 - i)))));
            var payloadBytes = Encoding.UTF8.GetBytes(payload);
            // The length field counts header plus payload. The header fields add up to
            // 2+1+1+1+1+2+2+2+4+8+1+1 = 26 bytes, so a 4-byte payload gives 30.
            Add(26 + payloadBytes.Length, 2); Add(1, 1); Add(2, 1); Add(instance, 1); Add(1, 1);
            Add(0, 2); Add(0, 2); Add(0, 2); Add(1700000000, 4);
            header.AddRange(Encoding.ASCII.GetBytes("editor01")); Add(0, 1); Add(status, 1);
            // BitConverter gives uppercase hex pairs joined by dashes, and the dashes are removed.
            var hex = BitConverter.ToString(header.Concat(payloadBytes).ToArray()).Replace("-", "");
            // Each instance is a comment line with the object name and instance number, a Data
            // line and an EOT line, each ended by CRLF.
            return $"// {objectName} Instanz: {instance}\r\nData={hex}\r\nEOT\r\n";
        }

        public static string WriteTemp(string folder, string name, byte[] data)
        {
            var path = Path.Combine(folder, name);
            File.WriteAllBytes(path, data);
            return path;
        }
    }
}
