/*
 * Holds an optional value of any type and reports it as available only when that value is not
 * null.
 */
namespace Telririo.Shared.Files.Types.SxFiles
{
    public class SxContainerFile<T>
    {
        private readonly T _content;
        public bool IsAvailable { get { return _content != null; } }
        public T Content { get { return _content; } }

        public SxContainerFile(T content = default(T))
        {
            _content = content;
        }
    }
}
