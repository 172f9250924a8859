using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using ControllerStandIn;
using Telririo.Common.Logging;
using Telririo.Framework.Files;
using Telririo.Tools.sX.Comparer.CompareModel;
using Telririo.Tools.sX.Comparer.CompareModel.Converter;
using Telririo.Tools.sX.Comparer.CompareModel.Converter.Exceptions;
using Telririo.Tools.sX.Comparer.CompareModel.Converter.Model;
using Telririo.Tools.sX.Comparer.CompareModel.Converter.Model.SxaSource;
using Telririo.Tools.sX.Comparer.CompareModel.Converter.ParFiles;
using Telririo.Tools.sX.Comparer.CompareModel.Converter.ParFiles.Parsable;
using Telririo.Tools.sX.Comparer.CompareModel.Converter.Providers;
using Telririo.Tools.sX.Comparer.Comparison.Comparers;
using Telririo.Tools.sX.Comparer.Comparison.Comparers.FileComparers;
using Telririo.Tools.sX.Comparer.Comparison.Preparers;
using Telririo.Tools.sX.Comparer.Comparison.Result.Api;
using Telririo.Tools.sX.Comparer.Comparison.Result.Api.ParFiles.Parsable;
using Telririo.Shared.Files.Types.SxFiles.MetaFiles;
using Xunit;
using static Telririo.Tests.TestArchives;

namespace Telririo.Tests.Comparison
{
    public class SxaComparisonTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so every test gets its own random temp folder,
        /// and Dispose deletes it with everything in it.
        /// </summary>
        private readonly string _folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;

        public void Dispose() => Directory.Delete(_folder, true);

        /// <summary>
        /// Source side of the pair: par instance 1 is the same in both archives while instance 2
        /// changes, only pdmx.par has a .meta entry, and removed.par exists only here, which
        /// TwoSxasAreCompared relies on.
        /// </summary>
        internal static byte[] SourceSxa() => Sxa(new Dictionary<string, byte[]>
        {
            ["pdmx.par"] = Text(ParInstance("Detector", 1, "same") + ParInstance("Detector", 2, "old")),
            ["pdmx.par.meta"] = Text("{\"Editor\":\"alice\",\"ExportedBy\":\"bob\",\"ExportedDate\":\"2024-01-01T00:00:00.0000000Z\",\"FileHash\":\"x\",\"ModificationDate\":\"2024-01-02T10:00:00.0000000Z\",\"Version\":\"1.0\"}"),
            ["pdmx.cod"] = Text("code 1"),
            ["MAP.map"] = Text("map"),
            ["removed.par"] = Text("only in source")
        });

        /// <summary>
        /// Target side: the same names minus removed.par and the meta entry, a different cod text,
        /// and the hlc base with Length changed from 10 to 12, giving exactly one XML difference.
        /// </summary>
        internal static byte[] TargetSxa() => Sxa(new Dictionary<string, byte[]>
        {
            ["pdmx.par"] = Text(ParInstance("Detector", 1, "same") + ParInstance("Detector", 2, "new")),
            ["pdmx.cod"] = Text("code 2"),
            ["MAP.map"] = Text("map")
        }, hlcBase: HlcBase.Replace("<Length>10</Length>", "<Length>12</Length>"));

        internal static ISxFileData Convert(InMemoryFile sxa)
        {
            // One MetaFileHashCalculator instance is passed both to the file-data converter and to
            // the par files converter.
            var hashCalculator = new MetaFileHashCalculator();
            var converter = new SxFileDataConverter(hashCalculator, new ParFilesConverter(new ParsableParFilesNamesProvider(), new ParDataParser(), hashCalculator));
            return converter.Convert(new SxFileContentProvider(sxa));
        }

        internal static ISxaFileCompareResult Compare(ISxFileData source, ISxFileData target)
        {
            // The par-object comparer is added to the FilesComparer's Comparers list before the
            // SxaFilesComparer receives it together with the hlc base preparer and the XML
            // comparer.
            var filesComparer = new FilesComparer(new FileInfoComparer(new PropertiesComparer()));
            filesComparer.Comparers.Add(new ParFilesObjectsComparer(new LogService("test")));
            return new SxaFilesComparer(new HlcBasePreparer(), new XDocumentComparer(), filesComparer).Compare(source, target);
        }

        internal static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        [Fact]
        public void SxaIsReadFromDisk()
        {
            var path = WriteTemp(_folder, "source.sxa", SourceSxa());

            var file = new SxaFileSource(new FileInfo(path)).GetSxaInMemoryProvider().GetInMemorySxaFileAsync(CancellationToken.None).Result;
            // The lambda does not wait on the returned task, so this passes only if the missing
            // file throws synchronously from the call itself, and the exception must be an
            // SxaLoadException.
            var missing = Assert.IsType<SxaLoadException>(Record.Exception(() => { new SxaFileSource(new FileInfo(path + ".missing")).GetSxaInMemoryProvider().GetInMemorySxaFileAsync(CancellationToken.None); }));

            Assert.Equal(File.ReadAllBytes(path), file.Data);
            // The user message is compared verbatim, so any change to its text fails this test.
            Assert.Equal("Die Datei konnte nicht geladen oder verarbeitet werden.", missing.UserMessage);
        }

        [Fact]
        public void SxaIsReadFromTheControllerWithUserAndPassword()
        {
            var path = WriteTemp(_folder, "controller.sxa", SourceSxa());
            using (var controller = new ControllerServer(path, FreePort(), "admin", "secret"))
            {
                var file = new SxaReadoutSource(controller.Address, "admin", "secret").GetSxaInMemoryProvider().GetInMemorySxaFileAsync(CancellationToken.None).Result;
                // This failure surfaces through Result, so it arrives wrapped in an
                // AggregateException, unlike the synchronous throw for a missing file.
                var refused = Assert.Throws<AggregateException>(() => new SxaReadoutSource(controller.Address, "admin", "wrong").GetSxaInMemoryProvider().GetInMemorySxaFileAsync(CancellationToken.None).Result);

                Assert.Equal(File.ReadAllBytes(path), file.Data);
                Assert.Equal("controller.sxa", file.FileName);
                // The inner SxaLoadException carries the reason for the rejected password in its
                // Message.
                Assert.Equal("ClientUnauthorized", Assert.IsType<SxaLoadException>(refused.InnerException).Message);
            }
        }

        [Fact]
        public void SxaIsConvertedToTheComparisonModel()
        {
            var data = Convert(new InMemoryFile("source.sxa", SourceSxa()));

            var pdmx = Assert.IsType<ParFileContentInfo>(data.ParFiles.Single(f => f.FileName == "pdmx.par"));
            Assert.Equal("Main Street", data.HlcBase.Root.Element("Name").Value);
            // Instance numbers are compared in the order the parser returns them, here 1 then 2.
            Assert.Equal(new[] { 1, 2 }, pdmx.Instances.Select(i => i.InstanceNumber));
            Assert.Equal("alice", pdmx.Metadata.Editor);
            // removed.par has no .meta entry in the archive, so its Metadata is null rather than
            // an empty object.
            Assert.Null(data.ParFiles.Single(f => f.FileName == "removed.par").Metadata);
            Assert.Equal("pdmx.cod", data.CodFiles.Single().FileName);
            Assert.Equal("MAP.map", data.MapFiles.Single().FileName);
        }

        [Fact]
        public void FileThatIsNotAnSxaIsRefused()
        {
            // Content that is not an archive is rejected with an ArgumentException during
            // conversion, even though the name ends in .sxa.
            Assert.Throws<ArgumentException>(() => Convert(new InMemoryFile("notes.sxa", Text("plain text"))));
        }

        [Fact]
        public void ParFileIsParsedInEitherCaseOfItsDataPrefix()
        {
            var text = ParInstance("Signal", 3, "payload");
            // The Data= key is written in lower case here, and parsing must still find the one
            // instance with its name and number.
            var instances = new ParDataParser().Parse(new InMemoryFile("pdmx.par", Text(text.Replace("Data=", "data="))));

            var instance = instances.Single();
            Assert.Equal("Signal", instance.ObjectName);
            Assert.Equal(3, instance.InstanceNumber);
            // Extra characters after Data= make the payload unparsable; any exception type
            // satisfies the check.
            Assert.ThrowsAny<Exception>(() => new ParDataParser().Parse(new InMemoryFile("pdmx.par", Text(text.Replace("Data=", "Data=XYZ")))));
        }

        [Fact]
        public void TwoSxasAreCompared()
        {
            var result = Compare(Convert(new InMemoryFile("source.sxa", SourceSxa())), Convert(new InMemoryFile("target.sxa", TargetSxa())));

            // Only the Length change differs in the hlc base, and Source holds the source
            // archive's value 10.
            var xml = Assert.Single(result.HlcBaseCompareResult);
            Assert.Equal(ComparisonType.TEXT_VALUE, xml.ComparisonType);
            Assert.Equal("10", xml.Source.Value);
            // Par results are keyed by file name; instance 1 has equal data on both sides,
            // instance 2 does not.
            var instances = result.ParFilesCompareResult.CompareResultsByFile["pdmx.par"].Cast<IParObjectInstanceCompareResult>().ToList();
            Assert.False(instances.Single(i => i.InstanceNumber == 1).IsDifferent);
            Assert.True(instances.Single(i => i.InstanceNumber == 2).IsDifferent);
            Assert.Equal("removed.par", result.ParFilesCompareResult.FilesOnlyInSource.Single().FileName);
            // The cod files differ only in content, which shows up as a difference in the FileHash
            // property.
            Assert.Contains(result.CodFilesCompareResult.CompareResultsByFile["pdmx.cod"], r => r is IPropertyDifference d && d.PropertyInfo.Name == "FileHash");
        }

        [Fact]
        public void SxaComparedWithItselfHasNoChange()
        {
            // Two separate conversions of identical bytes must yield no differences anywhere.
            var result = Compare(Convert(new InMemoryFile("source.sxa", SourceSxa())), Convert(new InMemoryFile("source.sxa", SourceSxa())));

            Assert.Empty(result.HlcBaseCompareResult);
            // Par results may still be listed for unchanged instances; the rule is only that none
            // of them is marked different.
            Assert.DoesNotContain(result.ParFilesCompareResult.CompareResultsByFile.Values.SelectMany(r => r), r => r is IParObjectInstanceCompareResult i && i.IsDifferent);
            Assert.False(result.CodFilesCompareResult.HasCompareResult);
        }
    }
}
