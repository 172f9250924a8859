/*
 * Exposes the named inner files of an sx package as properties over one shared SxFileContentBase.
 * Each property resolves its name in one of two lists. Get searches the outer package files, and
 * GetFromContainer searches the files unpacked from the inner container. Both return a file paired
 * with its optional ".sig" signature, or an empty result. The compiled logic and TA parameter
 * files are found by probing every traffic actuation type's file name in turn. The mutating
 * methods change the base's lists in place, so later property reads see the added or replaced
 * files.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Telririo.Framework.Files;

namespace Telririo.Shared.Files.Types.SxFiles
{
    public class SxFileContent
    {
        public SignedMemoryFile HlcBase { get { return Get(SxInnerFilenames.C10_XML_BASE_FILENAME); } }
        public SignedMemoryFile Container { get { return Get(SxInnerFilenames.C10_SCALA7_CONTAINER_FILENAME); } }
        /// <summary>
        /// Probes "&lt;prefix&gt;.cod" for each TA type and returns the first one present in the
        /// outer files.
        /// </summary>
        public SignedMemoryFile CompiledLogic { get { return GetLogicFile(SxInnerFilenames.GetFileNameForTaCod); } }
        /// <summary>
        /// True when the container files include an entry whose name starts with "KnotenVersion_".
        /// </summary>
        public bool HasOldContainer { get { return _sxBase.HasOldContainer; } }

        /// <summary>
        /// The internal constructor keeps these empty lists. The public constructor replaces the
        /// field with the caller's base, whose lists are then shared and mutated by the Add and
        /// Replace methods.
        /// </summary>
        private readonly SxFileContentBase _sxBase = new SxFileContentBase();

        #region C10 inner Files

        public InMemoryFile SystemParams { get { return Get(SxInnerFilenames.C10_XML_SYSTEM_FILENAME); } }
        public InMemoryFile DeviceVariables { get { return Get(SxInnerFilenames.C10_DEVICE_VARIABLES); } }
        public InMemoryFile Properties { get { return Get(SxInnerFilenames.C10_PROPERTY_FILENAME); } }
        public InMemoryFile TopologySvg { get { return Get(SxInnerFilenames.C10_TOPOLOGY_SVG_FILENAME); } }
        public InMemoryFile Floorplan { get { return Get(SxInnerFilenames.C10_FLOORPLAN_PDF_FILENAME); } }
        public InMemoryFile Map2xFile { get { return Get(SxInnerFilenames.C10_MAP2X_FILENAME); }}

        #endregion

        #region Inner Zip Files

        public InMemoryFile Template { get { return GetFromContainer(SxInnerFilenames.C10_TEMPLATE_FILENAME); } }
        public InMemoryFile CoreLastWizardPage { get { return GetFromContainer(SxInnerFilenames.C10_WIZARD_LAST_PAGE_FILENAME); } }
        public InMemoryFile ReportsMetaFile { get { return GetFromContainer(SxInnerFilenames.C10_REPORTS_METADATA_FILENAME); } }
        public InMemoryFile EditedPageState { get { return GetFromContainer(SxInnerFilenames.C10_WIZARD_PAGE_EDIT_STATE); } }
        public InMemoryFile TopologyPng { get { return GetFromContainer(SxInnerFilenames.C10_TOPOLOGY_IMAGE_FILENAME); } }
        public InMemoryFile TopologyPrintingPng { get { return GetFromContainer(SxInnerFilenames.C10_TOPOLOGY_IMAGE_PRINTING_FILENAME); } }
        public InMemoryFile MapPng { get { return GetFromContainer(SxInnerFilenames.C10_MAP_IMAGE_FILENAME); } }
        public InMemoryFile ComponentsFile { get { return GetFromContainer(SxInnerFilenames.SX_COMPONENTS_FILENAME); } }
        #endregion

        #region Ta Parameter/Userparameter Files

        public SignedMemoryFile TaParameterFile { get { return GetLogicFile(SxInnerFilenames.GetFileNameForTaPar); } }
        public InMemoryFile InstanceParameter { get { return GetFromContainer(SxInnerFilenames.C10_INSTANCE_PARAMETERS); } }
        public InMemoryFile GlobalParameter { get { return GetFromContainer(SxInnerFilenames.C10_GLOBAL_PARAMETERS); } }

        #endregion

        #region v2 Attachments

        /// <summary>
        /// Lazily filters the outer files on each enumeration. It keeps ".cod" and ".par" entries,
        /// except the fixed TA parameter names and the instance-structure file.
        /// </summary>
        public IEnumerable<InMemoryFile> ValidAttachments { get { return _sxBase.Files.Where(file => SxInnerFilenames.IsValidAttachment(file.FileName)); } }
        public IEnumerable<InMemoryFile> AdditionalV2Attachments { get { return _sxBase.ContainerAttachmentsV2; } }

        #endregion

        /// <summary>
        /// Leaves the default empty base in place, so every property returns an empty file until
        /// files are added.
        /// </summary>
        internal SxFileContent() { }

        public SxFileContent(SxFileContentBase sxBase)
        {
            if (sxBase == null)
            {
                throw new System.ArgumentNullException(nameof(sxBase));
            }
            _sxBase = sxBase;
        }

        /// <summary>
        /// Enum.GetValues yields values in ascending numeric order, and Unknown is removed. Types
        /// without a mapped prefix probe "undefined_TA" names. For example, if only "sl.cod"
        /// exists, the Pdmx probe is unavailable and the Slx probe returns it. If nothing matches,
        /// the last empty probe result is returned.
        /// </summary>
        private SignedMemoryFile GetLogicFile(System.Func<SxTrafficActuationType, string> fileNameSelector)
        {
            var result = new SignedMemoryFile();

            var relevantTaTypes = ((SxTrafficActuationType[])(System.Enum.GetValues(typeof(SxTrafficActuationType)))).Except(new[] { SxTrafficActuationType.Unknown });
            foreach (var taType in relevantTaTypes)
            {
                result = Get(fileNameSelector(taType));
                if (result.IsAvailable)
                {
                    return result;
                }
            }

            return result;
        }

        /// <summary>
        /// Lazy iterator that extracts one zip entry per step into its own memory stream, without a
        /// password. The zip reader is disposed when enumeration finishes or is abandoned.
        /// </summary>
        protected IEnumerable<InMemoryFile> ExtractFiles(byte[] zipData)
        {
            using (var zipContainer = Ionic.Zip.ZipFile.Read(new MemoryStream(zipData)))
            {
                foreach (var zipContainerEntry in zipContainer.Entries)
                {
                    var extractedFile = new MemoryStream();
                    zipContainerEntry.Extract(extractedFile);
                    extractedFile.Position = 0;
                    yield return new InMemoryFile(zipContainerEntry.FileName, extractedFile.ToArray());
                }
            }
        }

        /// <summary>
        /// Looks the name up among the outer package files, pairing it with "&lt;name&gt;.sig" from
        /// the same list.
        /// </summary>
        private SignedMemoryFile Get(string filename)
        {
            return _sxBase.Get(filename, _sxBase.Files);
        }

        /// <summary>
        /// Looks the name up among the files unpacked from the inner container, so signatures must
        /// also be inside the container.
        /// </summary>
        private SignedMemoryFile GetFromContainer(string filename)
        {
            return _sxBase.Get(filename, _sxBase.ContainerFiles);
        }

        /// <summary>
        /// Changes the existing list in place rather than assigning a new one, so code already
        /// holding the base's list sees the new contents.
        /// </summary>
        public void ReplaceContainerFilesInBase(List<InMemoryFile> newContainerFiles)
        {
            _sxBase.ContainerFiles.Clear();
            _sxBase.ContainerFiles.AddRange(newContainerFiles);
        }

        /// <summary>
        /// Appends without checking names. A second entry with an existing name makes later lookups
        /// through Get throw, because they use SingleOrDefault.
        /// </summary>
        public void AddFiles(List<InMemoryFile> newFiles)
        {
            _sxBase.Files.AddRange(newFiles);
        }

        public void AddContainerAttachmentsV2(List<InMemoryFile> newContainerAttachmentsV2)
        {
            _sxBase.ContainerAttachmentsV2.AddRange(newContainerAttachmentsV2);
        }

        /// <summary>
        /// EndsWith here is case-sensitive, so "X.PAR" is skipped, unlike the case-insensitive
        /// extension check in IsValidAttachment.
        /// </summary>
        public IEnumerable<InMemoryFile> GetParFiles()
        {
            return _sxBase.Files.Where(c => c.FileName.EndsWith(".par"));
        }

        /// <summary>
        /// Appends the meta extension to the full name, for example "pdmx.par" becomes
        /// "pdmx.par.meta". Only the outer files are searched, and the first match wins if names
        /// repeat.
        /// </summary>
        internal InMemoryFile GetMetaFileFor(string fileName)
        {
            var metaFileName = fileName + SxInnerFilenames.SX_META_FILE_EXTENSION;

            return _sxBase.Files.FirstOrDefault(c => c.FileName == metaFileName) 
                   // If no meta file was found in the container, create an empty file to mark it as empty and not available
                   ?? new InMemoryFile(metaFileName, null);
        }
    }
}
