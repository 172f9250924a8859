using Telririo.Common.Logging;
using Telririo.Framework.Files;

namespace Telririo.Shared.Files
{
    /// <summary>
    /// Base of every product file. The constructor only keeps the file; Read runs the type's own
    /// ReadFile, which throws when the file is not valid.
    /// </summary>
    public abstract class TelririoBaseFile
    {
        protected const string PW = "<archive-password>";

        protected readonly LogService _log;

        public InMemoryFile InMemoryFile { get; }

        public bool ContainsTemplate { get; protected set; }

        protected TelririoBaseFile(InMemoryFile inMemoryFile)
        {
            _log = new LogService(GetType());
            InMemoryFile = inMemoryFile;
        }

        public void Read()
        {
            ReadFile();
        }

        protected abstract void ReadFile();
    }
}
