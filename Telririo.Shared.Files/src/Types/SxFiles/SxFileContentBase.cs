/*
 * Unpacks sx package bytes into three lists: the outer files, the files of the inner
 * "container.zip", and v2 attachments, which start empty. The constructor reads the outer zip
 * first. If that zip holds nothing but the unfinished-configuration entry, that entry is opened as
 * a password-protected zip and replaces the outer list. The inner container must then exist among
 * the outer files, and its entries are extracted with the same password. Get is the shared name
 * lookup used here and by SxFileContent.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Telririo.Framework.Files;

namespace Telririo.Shared.Files.Types.SxFiles
{
    public class SxFileContentBase
    {
        public List<InMemoryFile> Files { get; } = new List<InMemoryFile>();

        public List<InMemoryFile> ContainerFiles { get; } = new List<InMemoryFile>();

        public List<InMemoryFile> ContainerAttachmentsV2 { get; } = new List<InMemoryFile>();

        public bool HasOldContainer { get { return HasV2Container(); } }

        public SignedMemoryFile Container { get { return Get(SxInnerFilenames.C10_SCALA7_CONTAINER_FILENAME, Files); } }

        internal SxFileContentBase() { }

        public SxFileContentBase(byte[] data)
        {
            // ToList forces the lazy extraction to run fully, so the zip reader is disposed before
            // Files is inspected.
            Files = ExtractFiles(data).ToList();

            var onlyFile = OnlyOneOrDefault(Files);

            // Example: a package whose only entry is "UnfinishedConfiguration.sxs" is unwrapped
            // one level. A package with that entry plus any other file is not unwrapped.
            if (onlyFile != null && onlyFile.FileName == SxInnerFilenames.SX_SMART_UNFINISHED_CONFIGURATION)
            {
                Files = ExtractFiles(onlyFile.Data, "<container-password>").ToList();
            }

            // Checked after the optional unwrap, so the container may come from either level.
            if (!Container.IsAvailable)
            {
                throw new FileNotFoundException("The inner container file of sx file does not exist");
            }

            ContainerFiles = ExtractFiles(Container.Data, "<container-password>").ToList();
            ContainerAttachmentsV2 = new List<InMemoryFile>();
        }

        private static T OnlyOneOrDefault<T>(IReadOnlyCollection<T> source)
        {
            // Returns the default for both zero and more than one element, so callers cannot tell
            // those cases apart.
            return source.Count != 1 ? default(T) : source.First();
        }

        protected IEnumerable<InMemoryFile> ExtractFiles(byte[] zipData, string password = "")
        {
            using (var zipContainer = Ionic.Zip.ZipFile.Read(new MemoryStream(zipData)))
            {
                foreach (var zipContainerEntry in zipContainer.Entries)
                {
                    var extractedFile = new MemoryStream();
                    zipContainerEntry.ExtractWithPassword(extractedFile, password);
                    extractedFile.Position = 0;
                    yield return new InMemoryFile(zipContainerEntry.FileName, extractedFile.ToArray());
                }
            }
        }

        /// <summary>
        /// A null source falls back to Files. SingleOrDefault throws if two entries share the name.
        /// For example, "hlc_base.xml" is paired with the data of "hlc_base.xml.sig" when present,
        /// otherwise with a null signature. An absent file yields an empty SignedMemoryFile.
        /// </summary>
        public SignedMemoryFile Get(string filename, List<InMemoryFile> fileSource)
        {
            if (fileSource == null)
            {
                fileSource = Files;
            }

            var file = fileSource.SingleOrDefault(f => f.FileName == filename);

            if (file != null)
            {
                var signature = fileSource.SingleOrDefault(f => f.FileName == filename + ".sig");
                return new SignedMemoryFile(file.FileName, file.Data, signature != null ? signature.Data : null);
            }

            return new SignedMemoryFile();
        }

        private bool HasV2Container()
        {
            return ContainerFiles.Exists(file => file.FileName.StartsWith("KnotenVersion_"));
        }
    }
}
