// Stand-in for the host's SDK (Playnite.SDK.Plugins): the base classes that a library plug-in derives
// from. A plug-in's settings are kept as JSON in <ExtensionsDataPath>/<Id>/config.json.
using Playnite.SDK.Data;
using Playnite.SDK.Models;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Controls;

namespace Playnite.SDK.Plugins
{
    public abstract class Plugin
    {
        public IPlayniteAPI PlayniteApi { get; }

        public abstract Guid Id { get; }

        protected Plugin(IPlayniteAPI playniteAPI)
        {
            PlayniteApi = playniteAPI;
        }

        private string SettingsFilePath => Path.Combine(PlayniteApi.Paths.ExtensionsDataPath, Id.ToString(), "config.json");

        public virtual ISettings GetSettings(bool firstRunSettings)
        {
            return null;
        }

        public virtual UserControl GetSettingsView(bool firstRunView)
        {
            return null;
        }

        public T LoadPluginSettings<T>() where T : class
        {
            return File.Exists(SettingsFilePath) ? Serialization.FromJsonFile<T>(SettingsFilePath) : null;
        }

        public void SavePluginSettings<T>(T settings) where T : class
        {
            Directory.CreateDirectory(Path.GetDirectoryName(SettingsFilePath));
            File.WriteAllText(SettingsFilePath, Serialization.ToJson(settings));
        }
    }

    public class LibraryPluginProperties
    {
        public bool HasSettings { get; set; }
    }

    public class LibraryGetGamesArgs
    {
    }

    public abstract class LibraryPlugin : Plugin
    {
        protected LibraryPlugin(IPlayniteAPI playniteAPI) : base(playniteAPI)
        {
        }

        public abstract string Name { get; }

        public LibraryPluginProperties Properties { get; protected set; }

        public virtual IEnumerable<GameMetadata> GetGames(LibraryGetGamesArgs args)
        {
            return new List<GameMetadata>();
        }

        public virtual LibraryMetadataProvider GetMetadataDownloader()
        {
            return null;
        }
    }

    public abstract class LibraryMetadataProvider
    {
        public abstract GameMetadata GetMetadata(Game game);
    }
}
