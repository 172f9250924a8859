/*
 * Tests SxaMetaFile and the related sx file classes against archives built in memory by the shared
 * test helpers. The tests cover general data, content listing and parameter reads. They also cover
 * signed parameter containers, version checks, migration, component info, sxs detection and the
 * meta hash. Most tests go through Open, which calls Read before returning. The general-data tests
 * construct the file without Read, because TryLoadSxGeneralData reports a bad archive by returning
 * false.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using Telririo.Common.ExceptionHandling;
using Telririo.Framework.Files;
using Telririo.Shared.Common.Signature;
using Telririo.Shared.Files;
using Telririo.Shared.Files.Exceptions;
using Telririo.Shared.Files.Types.SxFiles;
using Telririo.Shared.Files.Types.SxFiles.MetaFiles;
using Xunit;
using static Telririo.Tests.TestArchives;

namespace Telririo.Tests.Files
{
    public class SxMetaFileTests
    {
        private static SxaMetaFile Open(byte[] sxa)
        {
            // Read has to run before the content accessors used by the tests; this helper does
            // both and returns the loaded file.
            var file = new SxaMetaFile(new InMemoryFile("test.sxa", sxa));
            file.Read();
            return file;
        }

        [Fact]
        public void TryLoadSxGeneralDataReadsModelVersionTemplateAndSystemParameters()
        {
            // The default Sxa archive has model version 13, an advanced hlc base, a template and
            // system parameters with FNr 42 and ZNr 7.
            var file = new SxaMetaFile(new InMemoryFile("test.sxa", Sxa()));

            Assert.True(file.TryLoadSxGeneralData());
            Assert.Equal(13, file.ModelVersion);
            Assert.True(file.HlcInformation.IsAdvanced);
            Assert.True(file.ContainsTemplate);
            Assert.Equal(42, file.FNr);
            Assert.Equal(7, file.ZNr);
        }

        [Fact]
        public void ArchiveWithoutTemplateIsNotValid()
        {
            var file = new SxaMetaFile(new InMemoryFile("test.sxa", Sxa(withTemplate: false)));

            // Without the template entry TryLoadSxGeneralData returns false, while Read throws a
            // TelririoException for the same archive.
            Assert.False(file.TryLoadSxGeneralData());
            Assert.False(file.ContainsTemplate);
            Assert.Throws<TelririoException>(() => file.Read());
        }

        [Fact]
        public void ParFilesAreListedWithTheirMetaFiles()
        {
            var file = Open(Sxa(new Dictionary<string, byte[]>
            {
                ["pdmx.par"] = Text(ParInstance("Detector", 1, "a")),
                ["pdmx.par.meta"] = Text("{}"),
                ["other.par"] = Text("x"),
                ["pdmx.cod"] = Text("code")
            }));

            // Only .par entries are listed, not the .meta or .cod ones; names are sorted so the
            // check does not depend on listing order.
            var parFiles = file.GetParFiles().Select(f => f.FileName).OrderBy(n => n).ToList();

            Assert.Equal(new[] { "other.par", "pdmx.par" }, parFiles);
            // A name-only InMemoryFile with null data is enough to look up the meta file of a par
            // file.
            Assert.True(file.GetMetaFileFor(new InMemoryFile("pdmx.par", null)).IsAvailable);
            Assert.False(file.GetMetaFileFor(new InMemoryFile("other.par", null)).IsAvailable);
            // CompiledLogic points to the archive's .cod entry.
            Assert.Equal("pdmx.cod", file.SxFileContent.CompiledLogic.FileName);
        }

        [Fact]
        public void SystemParametersAreReadUpdatedAndSaved()
        {
            var parameters = Open(Sxa()).ReadSystemParameters();
            // SystemParamFile is opened from the raw system XML, updated to FNr 99 and ZNr 5,
            // saved, reopened and read again to check the round trip.
            var systemParamFile = SystemParamFile.Open(Text(HlcSystem));

            systemParamFile.UpdateSystemXml(99, 5);
            var updated = SystemParamFile.Open(systemParamFile.Save()).ReadSystemXml();

            Assert.Equal(42, parameters.Content.FNr);
            Assert.Equal(7, parameters.Content.ZNr);
            Assert.Equal(99, updated.FNr);
            Assert.Equal(5, updated.ZNr);
            // Besides the FNr value, the saved XML text must contain fg99.
            Assert.Contains("fg99", System.Text.Encoding.UTF8.GetString(systemParamFile.Save()));
        }

        [Fact]
        public void DeviceVariablesAndPropertiesAreRead()
        {
            var file = Open(Sxa(new Dictionary<string, byte[]>
            {
                ["hlc_devvar.xml"] = Text("<Variables><Variable>V1</Variable></Variables>"),
                ["core.properties"] = Text("CONTINUOUS_BUILD_NUMBER=17\nWORKFLOW=ARCHIVE\nWORKFLOW=unknown\nCONFIGURATION_CHECKSUM=abc")
            }));

            Assert.Equal("V1", file.ReadDeviceVariables().Content.DocumentElement.InnerText);
            // WORKFLOW appears twice in the properties, once as ARCHIVE and once with an unknown
            // value, and the read result must still be Archive.
            var properties = file.ReadPropertyFile().Content;
            Assert.Equal(17, properties.BuildNr);
            Assert.Equal(WorkflowState.Archive, properties.Workflow);
            Assert.Equal("abc", properties.CfgCheckmsum);
        }

        [Fact]
        public void ParameterFilesAreGivenWhenTheContainerSignatureVerifies()
        {
            // KeystorePath is static, so this test writes a fresh keystore into its own temp
            // folder before any signing or verifying.
            var folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
            SignatureFile.KeystorePath = Signature.SignatureProcessorTests.CreateKeystore(folder);
            var container = Zip(new Dictionary<string, byte[]>
            {
                ["IntersectionVersion.sot"] = Text("template"),
                ["instance.tlx"] = Text("instance"),
                ["global.tlx"] = Text("global")
            });
            var containerPath = WriteTemp(folder, "container.zip", container);
            // The signature is made over the container written to disk, and the resulting .sig
            // file is packed beside the container in the outer archive.
            new SignatureProcessor(SignatureFile.KeystorePath).CreateSignatureFile(new FileInfo(containerPath), new JsonSignature { ApplicationName = "test" });
            var signed = Zip(new Dictionary<string, byte[]>
            {
                ["container.zip"] = container,
                ["container.zip.sig"] = File.ReadAllBytes(containerPath + ".sig"),
                ["hlc_base.xml"] = Text(HlcBase)
            });
            // This archive holds an instance parameter file but no signature: reading it throws a
            // CryptographicException, while its missing global file yields an unavailable result
            // instead.
            var unsigned = Open(Sxa(container: new Dictionary<string, byte[]> { ["instance.tlx"] = Text("instance") }));

            var file = Open(signed);

            Assert.Equal("instance", System.Text.Encoding.UTF8.GetString(file.GetInstanceParameterFile().Data));
            Assert.Equal("global", System.Text.Encoding.UTF8.GetString(file.GetGlobalParameterFile().Data));
            Assert.Throws<CryptographicException>(() => unsigned.GetInstanceParameterFile());
            Assert.False(unsigned.GetGlobalParameterFile().IsAvailable);
            Directory.Delete(folder, true);
        }

        [Fact]
        public void VersionIsValidatedAgainstTheMinimum()
        {
            var file = Open(Sxa());

            // The archive's model version 13 meets a minimum of 13; a minimum of 14 throws.
            file.ValidateVersion(13);
            Assert.Throws<TelririoException>(() => file.ValidateVersion(14));
        }

        [Fact]
        public void PackageWithoutHlcBaseIsMigratedAndReloaded()
        {
            var file = Open(Sxa(hlcBase: null));
            var current = Open(Sxa());

            // The archive lacks hlc_base.xml; the callback adds the file to the content and
            // returns true, after which the file reports model version 13.
            var migrated = file.MigrateSxToCurrentVersionIfNecessary(content =>
            {
                content.AddFiles(new List<InMemoryFile> { new InMemoryFile("hlc_base.xml", Text(HlcBase)) });
                return true;
            });

            Assert.True(migrated);
            Assert.Equal(13, file.ModelVersion);
            // For an archive that already has its hlc base, the method returns false even when the
            // callback returns true.
            Assert.False(current.MigrateSxToCurrentVersionIfNecessary(content => true));
        }

        [Fact]
        public void ComponentInfoIsReadFromComponentsOrModelVersion()
        {
            // Adding an Int element with PDMX_22 before GuiNo yields the full component list,
            // compared in this exact order.
            var filledIn = Open(Sxa(hlcBase: HlcBase.Replace("<GuiNo>", "<Int>PDMX_22</Int><GuiNo>")));
            // Here the components come from components.xml in the container, listing SX_ADVANCED
            // at 3.3.0, so the check passes for 3.3.0 and fails for 3.4.0.
            var listed = Open(Sxa(container: new Dictionary<string, byte[]>
            {
                ["components.xml"] = Text("<Components><Component><Name>SX_ADVANCED</Name><Version><MajorVersion>3</MajorVersion><Version>3</Version><SubVersion>0</SubVersion></Version></Component></Components>")
            }));

            Assert.Equal(new[] { Component.PdmxV33, Component.KernxV34, Component.TaParametersInstanzV32, Component.TaParametersGlobalV32, Component.SxAdvancedV33 },
                filledIn.SxComponentInfo.Components);
            Assert.True(listed.SxComponentInfo.HasBaseComponentVersionBiggerOrEqualThan(3, 3, 0));
            Assert.False(listed.SxComponentInfo.HasBaseComponentVersionBiggerOrEqualThan(3, 4, 0));
        }

        [Fact]
        public void SxsIsOpenedByTypeAndAdvancedPackageIsRejected()
        {
            // The default hlc base is turned into a model version 11, non-advanced one; the
            // unchanged advanced base is rejected for .sxs with WrongFileTypeException.
            var smart = HlcBase.Replace("13</ModelVersion><IsAdvanced>true", "11</ModelVersion><IsAdvanced>false");
            var sxs = SxMetaFile.FromInMemoryFile(new InMemoryFile("test.sxs", Sxa(hlcBase: smart)));
            // An .sxs may also be a zip whose single entry UnfinishedConfiguration.sxs is the
            // inner archive, and the model version is read from that inner archive.
            var unfinished = SxMetaFile.FromInMemoryFile(new InMemoryFile("test.sxs",
                Zip(new Dictionary<string, byte[]> { ["UnfinishedConfiguration.sxs"] = Sxa(hlcBase: smart, password: "<container-password>") })));

            Assert.IsType<SxsMetaFile>(sxs);
            Assert.Equal(11, unfinished.ModelVersion);
            Assert.Throws<WrongFileTypeException>(() => SxMetaFile.FromInMemoryFile(new InMemoryFile("test.sxs", Sxa())));
        }

        [Fact]
        public void MetaFileHashIsBase64OfSha256()
        {
            // The expected value is a fixed string, so any change to the hash algorithm or the
            // output encoding fails here.
            var hash = new MetaFileHashCalculator().ComputeFileHash(Text("abc"));

            Assert.Equal("ungWv48Bz+pBQUDeXa4iI7ADYaOWF3qctBD/YfIAFa0=", hash);
        }
    }
}
