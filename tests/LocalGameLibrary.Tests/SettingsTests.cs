/*
 * Checks that setting RepoRootsText to a comma-separated string fills RepoRoots with its parts,
 * reads back the same text and raises PropertyChanged for RepoRootsText.
 */
using System.Collections.Generic;
using Xunit;

namespace LocalGameLibrary.Tests
{
    public class SettingsTests
    {
        [Fact]
        public void RepoRootsTextSplitsIntoRepoRootsAndNotifies()
        {
            var settings = new LocalGameLibrarySettings();
            var changed = new List<string>();
            settings.PropertyChanged += (sender, e) => changed.Add(e.PropertyName);

            settings.RepoRootsText = "/mnt/a,/mnt/b";

            Assert.Equal(new[] { "/mnt/a", "/mnt/b" }, settings.RepoRoots);
            Assert.Equal("/mnt/a,/mnt/b", settings.RepoRootsText);
            Assert.Contains("RepoRootsText", changed);
        }
    }
}
