/*
 * Writes and reads a plain-text sop.config made of a fixed header line followed by "key: value"
 * lines for data version, write date, user name, machine and the Linksverkehr flag. The
 * constructor turns a model version into a data version string. Save writes the lines to a
 * directory or to a byte array, and Read parses them back into a new instance. GetModelVersion
 * maps a data version back to a model version through the same table, so both directions change
 * together when an entry is added.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Telririo.Common.Logging;

namespace Telririo.Shared.Files.Types.SopFiles
{
    public class SopConfig
    {
        /// <summary>
        /// Model version to accepted data version strings. Writing uses only the first string of an
        /// entry, while reading accepts any of them, so "4.3.3" and "4.3.2" both map back to 2.
        /// </summary>
        private readonly Dictionary<int, string[]> _modelVersionToDataVersion = new Dictionary<int, string[]>
        {
            {2, new []{"4.3.3", "4.3.2"}},
            {4, new []{"4.5.0"}}, 
            {5, new []{"4.6.0"}}, 
            {7, new []{"4.6.1"}}, 
            {8, new []{"7.0"}},
            {9, new []{"7.5"}},
            {10, new []{"8.0"}}
        };

        public string DataVersion { get; set; }
        public DateTime WriteDate { get; private set; }
        public string UserName { get; private set; }
        public string Machine { get; private set; }
        public bool LeftHandDriving { get;private set; }

        private const string SOP_CONFIG_HEADER = "*** Telririo Office Project (sop) configuration file ***";
        private static readonly LogService LOG = new LogService(typeof (SopConfig));

        private SopConfig()
        {
        }

        public SopConfig(int modelVersion, string userName, bool leftHandDriving)
        {
            DataVersion = ModelVersionToDataVersion(modelVersion);
            UserName = userName;
            LeftHandDriving = leftHandDriving;
        }

        /// <summary>
        /// Versions 10 and above are written as the bare number, so 10 gives "10" and the "8.0"
        /// entry serves only reading. Below 10, 7 gives "4.6.1", and a version with no entry, such
        /// as 3, throws.
        /// </summary>
        private string ModelVersionToDataVersion(int modelVersion)
        {
            if (modelVersion >= 10)
            {
                return modelVersion.ToString();
            }

            if (_modelVersionToDataVersion.ContainsKey(modelVersion))
            {
                return _modelVersionToDataVersion[modelVersion].First();
            }
            else
            {
                throw new Exception("could not identify model version");
            }
        }

        /// <summary>
        /// When the directory does not exist, nothing is written and no error is raised.
        /// </summary>
        public void Save(DirectoryInfo targetDirectory)
        {
            if (targetDirectory.Exists)
            {
                var targetFileName = Path.Combine(targetDirectory.FullName, "sop.config");
                using (var writer = new StreamWriter(targetFileName))
                {
                    WriteDataToStream(writer);
                }
            }
        }
        public byte[] Save()
        {
            using (var ms = new MemoryStream())
            using (var writer = new StreamWriter(ms))
            {
                WriteDataToStream(writer);
                // StreamWriter buffers its output; without this flush the array could be empty or
                // cut short.
                writer.Flush();

                return ms.ToArray();
            }
        }

        /// <summary>
        /// The write date and machine come from the clock and Environment.MachineName at write
        /// time, not from WriteDate and Machine. The date uses the sortable yyyy-MM-ddTHH:mm:ss
        /// pattern.
        /// </summary>
        private void WriteDataToStream(StreamWriter writer)
        {
            writer.WriteLine(SOP_CONFIG_HEADER);
            writer.WriteLine("data version: " + DataVersion);
            writer.WriteLine("write date: " + DateTime.Now.ToString("s"));
            writer.WriteLine("user name: " + UserName);
            writer.WriteLine("machine: " + Environment.MachineName);
            writer.WriteLine("Linksverkehr: " + LeftHandDriving);
        }

        /// <summary>
        /// Substring match against the table comes first, so "4.6.1" gives 7 and "7.0" gives 8.
        /// Otherwise the text is parsed as an integer: "12" gives 12, non-numeric text gives 0 with
        /// a warning, and a number below 10 is returned with a warning.
        /// </summary>
        public int GetModelVersion()
        {
            foreach (var version2Dataversion in _modelVersionToDataVersion)
            {
                if (version2Dataversion.Value.Any(versionName => DataVersion.Contains(versionName)))
                {
                    return version2Dataversion.Key;
                }
            }

            var parsed = 0;
            if (!int.TryParse(DataVersion, out parsed) || parsed < 10)
            {
                LOG.Warn("Could not identify sop version! Found 'data version': " + DataVersion);
            }
            return parsed;
        }

        /// <summary>
        /// FileMode.Open throws when the file is missing; the StreamReader in the overload below
        /// closes the stream.
        /// </summary>
        public static SopConfig Read(string file)
        {
            var fileStream = new FileStream(file, FileMode.Open);
            return Read(fileStream);
        }

        public static SopConfig Read(Stream stream)
        {
            // Rewinds seekable streams so that parsing starts at the beginning. Disposing the
            // reader below also closes the caller's stream.
            if (stream.CanSeek)
            {
                stream.Seek(0, SeekOrigin.Begin);
            }
            using (var reader = new StreamReader(stream))
            {
                var lines = ReadAllLines(reader);

                var config = new SopConfig();

                // Missing keys leave the string properties empty rather than null.
                config.DataVersion = ExtractSopCfgDataByName(lines, "data version:");  
                config.WriteDate = ReadSopCfgWriteDate(lines);
                config.UserName = ExtractSopCfgDataByName(lines, "user name:");  
                config.Machine = ExtractSopCfgDataByName(lines, "machine:");
                config.LeftHandDriving = ReadSopCfgIsLinksverkehr(lines);

                return config;
            }
        }

        private static IList<string> ReadAllLines(StreamReader reader)
        {
            var lines = new List<string>();
            while (reader.ReadLine() is string line)
            {
                lines.Add(line);
            }

            return lines;
        }

        /// <summary>
        /// A missing or unparseable date gives DateTime.MinValue and a warning.
        /// </summary>
        private static DateTime ReadSopCfgWriteDate(IEnumerable<string> sopCfgLines)
        {
            var dateTime = ExtractSopCfgDataByName(sopCfgLines, "write date:");

            var parseDateTime = DateTime.MinValue;
            if (!DateTime.TryParse(dateTime, out parseDateTime))
            {
                LOG.Warn("Could not parse datetime in sop.config");
            }

            return parseDateTime;
        }

        /// <summary>
        /// bool.TryParse accepts True or False in any letter case; a missing key or other text
        /// yields false without a warning.
        /// </summary>
        private static bool ReadSopCfgIsLinksverkehr(IEnumerable<string> sopCfgLines)
        {
            var linksverkehr = ExtractSopCfgDataByName(sopCfgLines, "Linksverkehr:");

            bool parsedIsLinksverkehr = false;
            bool.TryParse(linksverkehr, out parsedIsLinksverkehr);

            return parsedIsLinksverkehr;
        }

        /// <summary>
        /// Takes the first line whose trimmed text starts with the key and strips every occurrence
        /// of the key, so "data version: 4.6.0" gives "4.6.0". No match gives an empty string.
        /// </summary>
        private static string ExtractSopCfgDataByName(IEnumerable<string> sopCfgLines, string key)
        { 
            string keyLine = sopCfgLines.FirstOrDefault(line => line.Trim().StartsWith(key));

            if (keyLine != null)
            {
                return keyLine.Replace(key, string.Empty).Trim();
            }
            return string.Empty;
        }

    }
}
