/*
 * Checks that Utils.WriteJsonFile saves a LocalGameMetadataCollection as JSON that
 * Serialization.FromJsonFile reads back, creating missing folders and replacing an earlier file.
 */
using Playnite.SDK.Data;
using System;
using System.IO;
using Xunit;

namespace LocalGameLibrary.Tests
{
    public class MappingFileTests
    {
        [Fact]
        public void WritesIntoNewFolderAndOverOlderFile()
        {
            var folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            // The file lies in a sub folder of a fresh GUID-named folder, so neither folder exists
            // before the first write.
            var file = Path.Combine(folder, "sub", "LocalGameMapping.json");
            try
            {
                var collection = new LocalGameMetadataCollection { new LocalGameMetadata { PID = "first", RepoPath = "/repo/first" } };
                Utils.WriteJsonFile(file, collection);
                Assert.Equal("/repo/first", Serialization.FromJsonFile<LocalGameMetadataCollection>(file)[0].RepoPath);

                Utils.WriteJsonFile(file, new LocalGameMetadataCollection { new LocalGameMetadata { PID = "second" } });
                var read = Serialization.FromJsonFile<LocalGameMetadataCollection>(file);
                // Assert.Single shows that the second write replaced the first entry rather than
                // adding to it.
                Assert.Equal("second", Assert.Single(read).PID);
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }
    }
}
