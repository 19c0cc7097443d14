/*
 * Tests LocalGameMetadataProbeManager, which builds a LocalGameMetadata record from a repository
 * folder path by trying its Probes list in order. By default a folder tagged [FitGirl Repack] is
 * read as FitGirl and any other folder falls back to Unknown, and the earliest matching probe in
 * the list decides.
 */
using System.IO;
using Xunit;

namespace LocalGameLibrary.Tests
{
    public class ProbeTests
    {
        /// <summary>
        /// Returns a record for every path, so only its place in Probes decides which folders it
        /// takes.
        /// </summary>
        private class MatchAllProbe : GameProbe
        {
            public override LocalGameMetadata Probe(string gameFolderFullPath)
            {
                return new LocalGameMetadata { Org = "MatchAll" };
            }
        }

        private static readonly string repo = Path.Combine(Path.GetTempPath(), "repo");

        [Fact]
        public void TaggedFolderIsFitGirlAndUntaggedIsUnknown()
        {
            var manager = new LocalGameMetadataProbeManager();
            var tagged = manager.Probe(Path.Combine(repo, "Some Game [FitGirl Repack]"));
            Assert.Equal("FitGirl", tagged.Org);
            Assert.Equal("Some Game [FitGirl Repack]", tagged.PID);
            // The tag is cut from the name, so "Some Game [FitGirl Repack]" gives "Some Game".
            Assert.Equal("Some Game", tagged.RecommendedInstallFolderName);
            Assert.Equal("setup.exe", tagged.SetupExec);
            Assert.Equal(Path.Combine(repo, "Some Game [FitGirl Repack]"), tagged.RepoPath);

            var untagged = manager.Probe(Path.Combine(repo, "Other Game"));
            Assert.Equal("Unknown", untagged.Org);
            Assert.Equal("Other Game", untagged.PID);
            Assert.Equal("", untagged.RecommendedInstallFolderName);
            Assert.Equal(Path.Combine(repo, "Other Game"), untagged.RepoPath);
        }

        [Fact]
        public void FirstMatchingProbeWins()
        {
            var manager = new LocalGameMetadataProbeManager();
            manager.Probes.Add(new MatchAllProbe());
            Assert.Equal("FitGirl", manager.Probe(Path.Combine(repo, "A [FitGirl Repack]")).Org);
            // Untagged B reaches MatchAll, which sits after the FitGirl probe, before the Unknown
            // fallback is used.
            Assert.Equal("MatchAll", manager.Probe(Path.Combine(repo, "B")).Org);

            // At the front of the list, MatchAll takes the tagged folder before the FitGirl probe
            // sees it.
            manager.Probes.Insert(0, new MatchAllProbe());
            Assert.Equal("MatchAll", manager.Probe(Path.Combine(repo, "A [FitGirl Repack]")).Org);
        }
    }
}
