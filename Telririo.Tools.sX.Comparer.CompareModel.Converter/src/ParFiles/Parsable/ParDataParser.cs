/*
 * Reads a UTF-8 text parameter file line by line and rebuilds the object instances it contains. A
 * header line such as "// name Instanz: n" opens an instance and sets its name and number. The
 * "Data=" lines that follow carry hex text, which is concatenated. An "EOT" line hands the
 * collected hex to ParInstanceParser, stores the decoded instance and resets the buffer. Lines of
 * any other form are ignored, and data collected after the last EOT line is dropped without
 * producing an instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Telririo.Framework.Files;
using Telririo.Tools.sX.Comparer.CompareModel;
using Telririo.Tools.sX.Comparer.CompareModel.Converter.Model;

namespace Telririo.Tools.sX.Comparer.CompareModel.Converter.ParFiles.Parsable
{
    public class ParDataParser : IParDataParser
    {
        private const string INSTANCE_IDENTIFIER = "Instanz:";
        private const string PAYLOAD_LINE_PREFIX = "Data=";
        private const string INSTANCE_END_LINE_PREFIX = "EOT";

        private readonly Encoding _encoding = Encoding.UTF8;

        public IReadOnlyCollection<IParObjectInstance> Parse(InMemoryFile parFile)
        {
            // An unavailable file, like one without bytes below, yields an empty list instead of
            // an error.
            if (!parFile.IsAvailable)
            {
                return new List<IParObjectInstance>(0);
            }
            
            var dataBytes = parFile.Data;
            
            if (dataBytes == null)
            {
                return new List<IParObjectInstance>(0);
            }
                
            var lines = ConvertBytesToLines(dataBytes);

            return ParseParameterData(lines);
        }

        private List<IParObjectInstance> ParseParameterData(string[] lines)
        {
            var result = new List<IParObjectInstance>();

            var instanceNumber = 0;
            var objectName = string.Empty;
            var instanceData = new StringBuilder();
            var instanceReadInProgress = false;

            foreach (var textLine in lines)
            {
                // The header test runs before the prefix tests, so a line matching the header
                // pattern is never treated as data or as an end marker.
                if (IsNewInstanceLine(textLine))
                {
                    instanceReadInProgress = true;
                    // Splitting "// Motor Instanz: 3" on the identifier gives "// Motor " and "
                    // 3", which become the name "Motor" and the number 3.
                    var parts = Regex.Split(textLine, INSTANCE_IDENTIFIER);
                    objectName = GetObjectName(parts);
                    instanceNumber = GetInstanceNumber(parts);
                }
                else if (textLine.StartsWith(PAYLOAD_LINE_PREFIX, StringComparison.OrdinalIgnoreCase))
                {
                    // Throws if a Data line appears before any instance header has been seen.
                    EnsureInstanceReadInProgress(instanceReadInProgress);

                    // The prefix is removed in whatever case it was written, as the check above ignores case.
                    string data = textLine.Substring(PAYLOAD_LINE_PREFIX.Length);
                    // Hex split across lines is joined as is, so "Data=0A1B" followed by "Data=2C"
                    // is decoded as "0A1B2C".
                    instanceData.Append(data);
                }
                else if (textLine.StartsWith(INSTANCE_END_LINE_PREFIX, StringComparison.OrdinalIgnoreCase))
                {
                    EnsureInstanceReadInProgress(instanceReadInProgress);

                    // Decoding errors from the hex text or a too-short header propagate out of
                    // Parse, and no partial list is returned.
                    var (header, payload) = ParInstanceParser.Parse(instanceData.ToString(), _encoding);
                    var instance = new ParObjectInstance(objectName, instanceNumber, header, payload);

                    result.Add(instance);

                    // Name, number and buffer are reset so the next instance starts empty.
                    instanceNumber = 0;
                    objectName = string.Empty;
                    instanceData.Clear();
                }
                else
                {
                    // Just skip every other line
                }
            }

            return result;
        }

        private static void EnsureInstanceReadInProgress(bool instanceReadInProgress)
        {
            if (!instanceReadInProgress)
            {
                throw new InvalidOperationException("Attempt to read instance data without accessing instance block first");
            }
        }

        /// <summary>
        /// Requires "//" somewhere before "Instanz: " with one space after the colon. The digits
        /// are optional here, but GetInstanceNumber then throws FormatException when no number
        /// follows.
        /// </summary>
        private static bool IsNewInstanceLine(string l) => Regex.IsMatch(l, @"\/\/.*Instanz: \d*");

        /// <summary>
        /// Only the text after the first "Instanz:" is used; surrounding spaces are trimmed before
        /// int.Parse.
        /// </summary>
        private static int GetInstanceNumber(IReadOnlyList<string> parts) => int.Parse(parts[1].Trim());

        /// <summary>
        /// Removes every "//" and trims, so "// Motor " gives "Motor".
        /// </summary>
        private static string GetObjectName(IReadOnlyList<string> parts) => parts[0].Replace("//", "").Trim();

        private string[] ConvertBytesToLines(byte[] data)
        {
            var content = _encoding.GetString(data);

            // CRLF is tried before CR and LF, so a Windows line end gives one break, not an extra
            // empty line. Each line is trimmed so that prefixes match even on indented lines.
            return Regex.Split(content, "\r\n|\r|\n").Select(l => l.Trim()).ToArray();
        }
    }
}
