/*
 * Base for sX container files. ReadFile unpacks the raw data into SxFileContent, rejects files
 * without a container or template, and reads the system parameter and HLC information before
 * component info, since the latter needs the HLC base. The public getters return contained files
 * after checking signatures. A failed check always logs an error and throws CryptographicException
 * unless the ignore flag is 1. MigrateSxToCurrentVersionIfNecessary lets a caller restructure
 * SxFileContent and then reloads the derived information from it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Xml;
using Ionic.Zip;
using Telririo.Common.ExceptionHandling;
using Telririo.Common.Logging;
using Telririo.Framework.Files;
using Telririo.Shared.Common.Signature;
using Telririo.Shared.Files.Exceptions;

namespace Telririo.Shared.Files.Types.SxFiles
{
    public abstract class SxMetaFile : TelririoBaseFile
    {
        /// <summary>
        /// Returned by FNr, ZNr and ModelVersion when their source information was not loaded;
        /// HasNoHlcBaseFile compares against it.
        /// </summary>
        private const int UNKNOWN_MODEL_VERSION = -1;
        /// <summary>
        /// Only the value 1 turns signature failures into log-only errors; 0, the default, and
        /// every other value make them throw.
        /// </summary>
        private readonly int _ignoreSignature;

        public HlcInformation HlcInformation { get; private set; }
        public SystemParameterInformation SystemParameterInfo { get; private set; }
        public SxComponentInfo SxComponentInfo { get; private set; }

        /// <summary>
        /// Yields -1 both when no system parameter file was loaded and when the file lacked a
        /// parseable ICNo.
        /// </summary>
        public int FNr
        {
            get
            {
                if (SystemParameterInfo != null)
                {
                    return SystemParameterInfo.FNr;
                }

                return UNKNOWN_MODEL_VERSION;
            }
        }

        public int ZNr
        {
            get
            {
                if (SystemParameterInfo != null)
                {
                    return SystemParameterInfo.ZNr;
                }

                return UNKNOWN_MODEL_VERSION;
            }
        }

        /// <summary>
        /// Without an HLC base this is -1, so ValidateVersion rejects any minimum above -1.
        /// </summary>
        public int ModelVersion
        {
            get
            {
                if (HlcInformation != null)
                {
                    return HlcInformation.ModelVersion;
                }

                return UNKNOWN_MODEL_VERSION;
            }
        }

        /// <summary>
        /// Starts as an empty content object and is replaced when LoadSxGeneralData reads the raw
        /// data.
        /// </summary>
        public SxFileContent SxFileContent { get; private set; } = new SxFileContent();

        protected SxMetaFile(InMemoryFile inMemoryFile, int ignoreSignature = 0) : base(inMemoryFile)
        {
            _ignoreSignature = ignoreSignature;
        }

        /// <summary>
        /// Dispatches on the type TelririoFile detects. Only Sxs and SxA are accepted; the casts
        /// assume ValidatedFile matches the detected type.
        /// </summary>
        public static SxMetaFile FromInMemoryFile(InMemoryFile zipFile)
        {
            var file = new TelririoFile(zipFile);

            if (file.Type == TelririoFileType.Sxs)
            {
                return (SxsMetaFile)file.ValidatedFile;
            }

            if (file.Type == TelririoFileType.SxA)
            {
                return (SxaMetaFile)file.ValidatedFile;
            }

            // Any other detected type ends here, even if TelririoFile recognised it.
            throw new UnsupportedSxFileTypeException("Data file " + zipFile.FileName + " can not be read. File is not known sX file format");
        }

        /// <summary>
        /// The container is checked before the HLC base, so a bad container signature throws before
        /// the HLC base is looked at. The HLC signature is returned only after both checks.
        /// </summary>
        public virtual Signature ReadVerifiedSxSignature()
        {
            var containerSignature = GetScalaContainerSignature();
            VerifySignature(containerSignature, SxFileContent.Container.FileName);

            var hlcSignature = GetHlcSignature();
            VerifySignature(hlcSignature, SxFileContent.HlcBase.FileName);

            return hlcSignature;
        }

        /// <summary>
        /// A TA parameter file that is not available is returned unchecked.
        /// </summary>
        public InMemoryFile GetParFile()
        {
            var taParFile = SxFileContent.TaParameterFile;
            if (taParFile.IsAvailable)
            {
                VerifySignature(GetSignature(taParFile), taParFile.FileName);
            }

            return taParFile;
        }

        public InMemoryFile GetMetaFileFor(InMemoryFile file)
        {
            return SxFileContent.GetMetaFileFor(file.FileName);
        }

        public IEnumerable<InMemoryFile> GetParFiles()
        {
            // ToList makes the checks and the returned sequence use the same items. Only
            // SignedMemoryFile entries are verified; other available files are returned without a
            // check.
            var parFiles = SxFileContent.GetParFiles().Where(c => c.IsAvailable).ToList();

            var signedfiles = parFiles.OfType<SignedMemoryFile>();
            foreach (var signedFile in signedfiles)
            {
                VerifySignature(GetSignature(signedFile), signedFile.FileName);
            }

            return parFiles;
        }

        /// <summary>
        /// The instance parameter file is vouched for by the container's signature, not its own.
        /// When absent, a placeholder named instance.tlx with null data is returned.
        /// </summary>
        public InMemoryFile GetInstanceParameterFile()
        {
            var paramFile = SxFileContent.InstanceParameter;
            if (paramFile.IsAvailable)
            {
                Signature signature = GetScalaContainerSignature();
                VerifySignature(signature, SxFileContent.Container.FileName);
                return paramFile;
            }

            return new InMemoryFile("instance.tlx", null);
        }

        /// <summary>
        /// Same pattern as GetInstanceParameterFile, with global.tlx as the placeholder name.
        /// </summary>
        public InMemoryFile GetGlobalParameterFile()
        {
            var globalParam = SxFileContent.GlobalParameter;
            if (globalParam.IsAvailable)
            {
                Signature signature = GetScalaContainerSignature();
                VerifySignature(signature, SxFileContent.Container.FileName);
                return globalParam;
            }

            return new InMemoryFile("global.tlx", null);
        }

        public void ValidateVersion(int minHlcBaseModelVersion)
        {
            if (ModelVersion < minHlcBaseModelVersion)
            {
                throw new TelririoException("File " + SxFileContent.HlcBase.FileName + " has invalid version");
            }
        }

        /// <summary>
        /// A missing file yields a wrapper around null; present data that fails XML parsing throws
        /// from ReadSystemXml.
        /// </summary>
        public SxContainerFile<SystemParams> ReadSystemParameters()
        {
            if (SxFileContent.SystemParams.IsAvailable)
            {
                var systemParameterFile = SystemParamFile.Open(SxFileContent.SystemParams.Data);

                return new SxContainerFile<SystemParams>(systemParameterFile.ReadSystemXml());
            }

            return new SxContainerFile<SystemParams>(null);
        }

        public SxContainerFile<XmlDocument> ReadDeviceVariables()
        {
            if (SxFileContent.DeviceVariables.IsAvailable)
            {
                var deviceVariables = new XmlDocument();
                // With no resolver, external DTDs or entities referenced by the document are not
                // fetched while loading.
                deviceVariables.XmlResolver = null;
                deviceVariables.Load(new MemoryStream(SxFileContent.DeviceVariables.Data));

                return new SxContainerFile<XmlDocument>(deviceVariables);
            }

            return new SxContainerFile<XmlDocument>(null);
        }

        public SxContainerFile<SxProperties> ReadPropertyFile()
        {
            if (SxFileContent.Properties.IsAvailable)
            {
                var propertyFile = SxPropertyFile.Open(SxFileContent.Properties.Data);
                return new SxContainerFile<SxProperties>(propertyFile.LoadProperties());
            }

            return new SxContainerFile<SxProperties>(null);
        }

        /// <summary>
        /// Returns false when no migration is needed or the delegate reports failure. On success it
        /// reloads from the already changed SxFileContent instead of the raw data, so
        /// HlcInformation, system parameters and component info are read again from the migrated
        /// entries.
        /// </summary>
        public bool MigrateSxToCurrentVersionIfNecessary(Func<SxFileContent, bool> structureMigrate)
        {
            if (!IsMigrationRequired())
            {
                return false;
            }

            var result = structureMigrate(SxFileContent);
            if (!result)
            {
                return false;
            }

            LoadSxFileContent(loadDataFromInMemoryFile: false);
            return true;
        }

        private bool IsMigrationRequired()
        {
            // Version 9 always migrates. A file whose version is unknown because it has no HLC
            // base also migrates.
            var isV9Sx = ModelVersion == 9;
            return isV9Sx || HasNoHlcBaseFile();
        }

        private bool HasNoHlcBaseFile()
        {
            return ModelVersion == UNKNOWN_MODEL_VERSION && SxFileContent.HlcBase.IsAvailable == false;
        }

        protected override void ReadFile()
        {
            LoadSxFileContent();
        }

        private void LoadSxFileContent(bool loadDataFromInMemoryFile = true)
        {
            LoadSxGeneralData(loadDataFromInMemoryFile);
            LoadSxComponentInfo();
        }

        /// <summary>
        /// Passing false keeps the current SxFileContent, which is the path used after migration.
        /// Either way, a missing container or template throws.
        /// </summary>
        protected void LoadSxGeneralData(bool loadDataFromInMemoryFile = true)
        {
            if (loadDataFromInMemoryFile)
            {
                SxFileContent = new SxFileContent(new SxFileContentBase(InMemoryFile.Data));
            }

            if (!SxFileContent.Container.IsAvailable)
            {
                throw new TelririoException("File is invalid.");
            }

            ContainsTemplate = ContainerHasTemplate();
            if (!ContainsTemplate)
            {
                throw new TelririoException("File is invalid. Template is missing");
            }

            // Without system parameters, SystemParameterInfo keeps its previous value, which is
            // null on first load.
            if (SxFileContent.SystemParams.IsAvailable)
            {
                ReadSystemParameterInformation(SxFileContent.SystemParams.Data);
            }

            if (SxFileContent.HlcBase.IsAvailable)
            {
                HlcInformation = ReadHlcInformation(SxFileContent.HlcBase.Data);
            }
        }

        private void LoadSxComponentInfo()
        {
            if (SxFileContent.HlcBase.IsAvailable)
            {
                SxComponentInfo = ReadSxComponentInfo(SxFileContent);

                // Runs only when an HLC base exists; without one, SxComponentInfo stays null and
                // no error is raised.
                if (SxComponentInfo.Components.Count == 0)
                {
                    throw new TelririoException("File is invalid. Controller component is unknown.");
                }
            }
        }

        private SxComponentInfo ReadSxComponentInfo(SxFileContent sxFileContent)
        {
            return Types.SxFiles.SxComponentInfo.Read(sxFileContent.HlcBase.Data,
                                                                      sxFileContent.ComponentsFile.Data);
        }

        /// <summary>
        /// A template is either its own entry in the content or any container zip entry whose name
        /// starts with KnotenVersion and ends with .bin, such as KnotenVersion3.bin.
        /// </summary>
        private bool ContainerHasTemplate()
        {
            if (SxFileContent.Template.IsAvailable)
            {
                return true;
            }

            using ZipFile zipFile = ZipFile.Read(new MemoryStream(SxFileContent.Container.Data));
            // The using declaration disposes the archive when the method returns, including on the
            // early return.
            foreach (var entry in zipFile.Entries)
            {
                if (entry.FileName.StartsWith("KnotenVersion") && entry.FileName.EndsWith(".bin"))
                {
                    return true;
                }
            }

            return false;
        }

        private HlcInformation ReadHlcInformation(byte[] data)
        {
            var memoryStream = new MemoryStream(data);
            memoryStream.Position = 0;

            return Types.SxFiles.HlcInformation.Read(memoryStream);
        }

        private void ReadSystemParameterInformation(byte[] data)
        {
            var memoryStream = new MemoryStream(data);
            memoryStream.Position = 0;
            SystemParameterInfo = Types.SxFiles.SystemParameterInformation.Read(memoryStream);
        }

        private Signature GetHlcSignature()
        {
            if (SxFileContent.HlcBase.IsAvailable)
            {
                return GetSignature(SxFileContent.HlcBase);
            }

            return Signature.Default;
        }

        private Signature GetScalaContainerSignature()
        {
            if (SxFileContent.Container.IsAvailable)
            {
                return GetSignature(SxFileContent.Container);
            }

            return Signature.Default;
        }

        /// <summary>
        /// Builds the signature from the file's data and its separate signature bytes; callers read
        /// Verified to get the result.
        /// </summary>
        protected static Signature GetSignature(SignedMemoryFile signedMemoryFile)
        {
            return SignatureFile.Open(signedMemoryFile.Data, signedMemoryFile.SignatureBytes);
        }

        protected void VerifySignature(Signature signature, string signedFileName)
        {
            if (signature.Verified)
            {
                _log.InfoFormat("{0} signature is valid.", signedFileName);
            }
            else
            {
                HandleInvalid(signedFileName);
            }
        }

        /// <summary>
        /// The parameter holds the file name used in the message. The error is logged before the
        /// ignore flag is checked, so it appears even when no exception follows.
        /// </summary>
        private void HandleInvalid(string type)
        {
            var text = "SxFile " + type + ": invalid signature";
            _log.Error(text);

            if (_ignoreSignature != 1)
            {
                throw new CryptographicException(text);
            }
        }
    }
}
