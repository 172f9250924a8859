using System.IO.Pipes;

namespace Telririo.Tools.Sop6Migration
{

    /// <summary>
    /// Collects the supposed properties of an external call
    /// </summary>
    class ExternalCallSettings
    {
        /// <summary>
        /// The source folder of the files
        /// </summary>
        public string SourceFolder { get; set; }

        /// <summary>
        /// The pipeline to send back the changed files with original paths
        /// </summary>
        public NamedPipeClientStream Pipeline { get; set; }
    }



}
