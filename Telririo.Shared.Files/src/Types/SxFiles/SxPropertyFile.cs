/*
 * Parses a properties file of NAME=VALUE lines into SxProperties. Recognised names fill build
 * number, two checksums and workflow state. Fields without a usable line keep the defaults set in
 * the SxProperties constructor.
 */
using System;
using System.IO;
using Telririo.Common.Logging;

namespace Telririo.Shared.Files.Types.SxFiles
{
    public class SxProperties
    {
        public int BuildNr { get; set; }
        public string SisiChecksum { get; set; }
        public WorkflowState Workflow { get; set; }
        public string CfgCheckmsum { get; set; }

        /// <summary>
        /// Defaults remain in any field whose line is missing, unrecognised or fails to parse: -1
        /// for the build number, Unkown for the workflow and a placeholder text for both checksums.
        /// </summary>
        public SxProperties()
        {
            BuildNr = -1;
            SisiChecksum = "nicht verfügbar";
            Workflow = WorkflowState.Unkown;
            CfgCheckmsum = "nicht verfügbar";
        }
    }

    public class SxPropertyFile
    {
        private const string BUILD_NR_IDENTIFIER = "CONTINUOUS_BUILD_NUMBER";
        private const string SIMON_CHECKSUM_IDENTIFIER = "SIGNAL_MONITORING_ID";
        private const string WORKFLOW_IDENTIFIER = "WORKFLOW";
        private const string CFG_CHECKSUM_IDENTIFIER = "CONFIGURATION_CHECKSUM";

        private readonly byte[] _data;

        readonly LogService _log = new LogService(typeof(SxPropertyFile));

        /// <summary>
        /// Null data throws ArgumentNullException and empty data throws ArgumentException, so
        /// LoadProperties always has content to read.
        /// </summary>
        private SxPropertyFile(byte[] data)
        {
            if (data == null)
            {
                throw new ArgumentNullException("data");
            }

            if (data.Length == 0)
            {
                throw new ArgumentException("Property file has no content!");
            }

            _data = data;
        }

        public static SxPropertyFile Open(byte[] data)
        {
            return new SxPropertyFile(data);
        }

        /// <summary>
        /// Each line is read on its own. A failure in any step is caught and logged as a warning,
        /// and the line is skipped without touching fields set earlier. A later line with the same
        /// name overwrites an earlier one.
        /// </summary>
        public SxProperties LoadProperties()
        {
            var result = new SxProperties();
            var reader = new StreamReader(new MemoryStream(_data));

            while (!reader.EndOfStream)
            {
                var line = reader.ReadLine();

                try
                {
                    // Names are compared exactly and untrimmed, so "WORKFLOW = ARCHIVE" yields the
                    // name "WORKFLOW " and is ignored. Unknown names are skipped silently.
                    var identifier = ParseIdentifier(line);
                    var value = ParseValue(line);

                    switch (identifier)
                    {
                        case (BUILD_NR_IDENTIFIER):
                            {
                                result.BuildNr = ParseBuildNr(value);
                                break;
                            }
                        case (SIMON_CHECKSUM_IDENTIFIER):
                            {
                                result.SisiChecksum = value;
                                break;
                            }
                        case (WORKFLOW_IDENTIFIER):
                            {
                                result.Workflow = ParseWorkflowState(value);
                                break;
                            }
                        case (CFG_CHECKSUM_IDENTIFIER):
                            {
                                result.CfgCheckmsum = value;
                                break;
                            }
                    }
                }
                catch (Exception)
                {
                    _log.Warn("Could not parse property ' " + line + " '");
                }
            }

            return result;
        }

        /// <summary>
        /// Only the text between the first and second '=' is kept: "A=b=c" gives "b". A line
        /// without '=' throws here, and LoadProperties catches it.
        /// </summary>
        private string ParseValue(string line)
        {
            if (line != null)
            {
                var identifierWithValue = line.Split('=');
                return identifierWithValue[1];
            }

            return string.Empty;
        }

        private string ParseIdentifier(string line)
        {
            if (line != null)
            {
                var identifierWithValue = line.Split('=');
                return identifierWithValue[0];
            }

            return string.Empty;
        }

        /// <summary>
        /// Non-numeric text throws; LoadProperties logs it, and BuildNr keeps its previous value.
        /// </summary>
        private int ParseBuildNr(string buildNrStr)
        {
            var buildNr = 0;
            if (!int.TryParse(buildNrStr, out buildNr))
            {
                throw new ArgumentException("Could not parse build nr " + buildNrStr + " from property file.");
            }

            return buildNr;
        }

        /// <summary>
        /// Matches only the exact uppercase words; anything else throws and the workflow keeps its
        /// previous value.
        /// </summary>
        private WorkflowState ParseWorkflowState(string val)
        {
            switch (val)
            {
                case ("INVENTORY"):
                    {
                        return WorkflowState.Inventory;
                    }
                case ("ARCHIVE"):
                    {
                        return WorkflowState.Archive;
                    }
                case ("INITIAL"):
                    {
                        return WorkflowState.Initial;
                    }
                default:
                    {
                        throw new ArgumentException("Could not parse property workflowstate " + val);
                    }
            }
        }
    }
}
