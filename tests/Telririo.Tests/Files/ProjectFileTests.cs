/*
 * Checks how project files of the sop, cpr and sip kinds are recognised and read from in-memory
 * data. Each test builds a zip or XML in memory and opens it through TelririoFile or a specific
 * meta file class. It then asserts the detected type or the values read back.
 */
using System.Collections.Generic;
using System.IO;
using Telririo.Common.ExceptionHandling;
using Telririo.Framework.Files;
using Telririo.Shared.Files;
using Telririo.Shared.Files.Types.CprFiles;
using Telririo.Shared.Files.Types.SipFiles;
using Telririo.Shared.Files.Types.SopFiles;
using Xunit;
using static Telririo.Tests.TestArchives;

namespace Telririo.Tests.Files
{
    public class ProjectFileTests
    {
        [Fact]
        public void SopFileNeedsItsTableOfContent()
        {
            // The only entry is data/TableOfContent.bin and the file is typed as Sop, while a zip
            // without that entry makes Read throw.
            var sop = new TelririoFile(new InMemoryFile("project.sop", Zip(new Dictionary<string, byte[]> { ["data/TableOfContent.bin"] = Text("toc") })));
            var broken = new SopMetaFile(new InMemoryFile("project.sop", Zip(new Dictionary<string, byte[]> { ["other.bin"] = Text("x") })));

            Assert.Equal(TelririoFileType.Sop, sop.Type);
            Assert.Throws<TelririoException>(() => broken.Read());
        }

        [Fact]
        public void SopConfigWritesAndReadsTheModelVersion()
        {
            // Both configs make a full Save and Read round trip through a MemoryStream, storing
            // model versions 8 and 12.
            var named = SopConfig.Read(new MemoryStream(new SopConfig(8, "alice", true).Save()));
            var numbered = SopConfig.Read(new MemoryStream(new SopConfig(12, "bob", false).Save()));

            // A config saved for model version 8 reads back with DataVersion 7.0 and the same
            // model version.
            Assert.Equal("7.0", named.DataVersion);
            Assert.Equal(8, named.GetModelVersion());
            Assert.Equal("alice", named.UserName);
            Assert.True(named.LeftHandDriving);
            Assert.Equal(12, numbered.GetModelVersion());
        }

        [Fact]
        public void CprInformationIsReadFromTheArchive()
        {
            var cpx = Text("<feldgeraet><knoten><name>North</name><knotenNr>4</knotenNr></knoten><sourceSystem>Planner</sourceSystem><sourceVersion>21</sourceVersion><znr>9</znr></feldgeraet>");
            // The cpr zip holds a single cpx XML whose knoten, znr and source elements supply the
            // values asserted below.
            var cpr = new CprMetaFile(new InMemoryFile("device.cpr", Zip(new Dictionary<string, byte[]> { ["device.cpx"] = cpx }, "<zip-password>")));

            cpr.Read();

            Assert.Equal("North", cpr._information.KnotenName);
            Assert.Equal(4, cpr._information.KnotenNr);
            Assert.Equal(9, cpr._information.ZNr);
            Assert.Equal("21", cpr._information.SourceVersion);
            // sourceVersion is exposed twice: as the string "21" and as the integer
            // FieldDeviceSourceVersion.
            Assert.Equal(21, cpr._information.FieldDeviceSourceVersion);
        }

        [Fact]
        public void SipTypeIsToldFromRootAndFirstChild()
        {
            // The type is told from content: a datei root with a befaListe child is XmlSupply, and
            // a projekt root with a planungsknoten child is a knoten sip.
            var supply = new TelririoFile(new InMemoryFile("supply.xml", Text("<datei><befaListe/></datei>")));
            var sip = new TelririoFile(new InMemoryFile("node.sip", Text("<projekt><planungsknoten/></projekt>")));

            Assert.Equal(TelririoFileType.XmlSupply, supply.Type);
            Assert.Equal(SipType.KnotenSipMv20, ((SipMetaFile)sip.ValidatedFile)._sipInformation.Type);
            Assert.Equal(TelririoFileType.Sip, sip.Type);
        }
    }
}
