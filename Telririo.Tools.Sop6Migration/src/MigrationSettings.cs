/*
 * Holds a migration run's input path, output path and result text.
 */
namespace Telririo.Tools.Sop6Migration
{
    public class MigrationSettings
    {
        public string Input { get; set; }

        public string Output { get; set; }

        public string ResultText { get; set; }
    }
}
