/*
 * Builds the game list from folders under the configured repository roots and marks as installed
 * those found under a library root. GetGames either reuses a JSON cache of per-folder metadata or
 * rescans every root. In a rescan, each folder goes through LocalGameMetadataProbeManager, whose
 * probes derive an ID and an install name from the folder name. It then reads
 * InstalledGameMetadata.json in each library folder to map IDs to install folders. Settings live
 * in LocalGameLibrarySettings; the view model loads and saves them as Playnite calls BeginEdit,
 * VerifySettings, then EndEdit or CancelEdit.
 */
using Playnite.SDK;
using Playnite.SDK.Data;
using Playnite.SDK.Models;
using Playnite.SDK.Plugins;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Controls;

namespace LocalGameLibrary
{
    /// <summary>
    /// Every setter routes through SetValue, so bound settings views receive change notifications.
    /// </summary>
    public class LocalGameLibrarySettings : ObservableObject
    {
        private string libraryRoot = "E:\\games";

        public string LibraryRoot
        {
            get => libraryRoot;
            set => SetValue(ref libraryRoot, value);
        }

        private string[] repoRoots = new string[] { @"\\nas.example\10T_01", @"\\nas.example\4096G_01\___Managed" };

        /// <summary>
        /// Comma-joined text form of RepoRoots; the setter splits on every comma without trimming,
        /// so each piece, surrounding spaces included, becomes one root.
        /// </summary>
        public string RepoRootsText
        {
            get => string.Join(",", repoRoots);
            set => SetValue(ref repoRoots, value.Split(','));
        }

        /// <summary>
        /// Read-only here; roots change only through RepoRootsText.
        /// </summary>
        public string[] RepoRoots
        {
            get => repoRoots;
        }


        private string metadataCollectionCacheFilePath = @"D:\projects\game-library\LocalGameMapping.json";

        public string MetadataCollectionCacheFilePath
        {
            get => metadataCollectionCacheFilePath;
            set => SetValue(ref metadataCollectionCacheFilePath, value);
        }

        /// <summary>
        /// When true, a rescan ignores cached entries and probes every folder again; it has effect
        /// only while RequireScanRepo is true.
        /// </summary>
        private bool reProbe = false;

        public bool ReProbe
        {
            get => reProbe;
            set => SetValue(ref reProbe, value);
        }

        /// <summary>
        /// When true, each scanned folder gets its metadata written to a LocalGameMetadata.json
        /// inside it.
        /// </summary>
        private bool writeMetadataToRepo = true;

        public bool WriteMetadataToRepo
        {
            get => writeMetadataToRepo;
            set => SetValue(ref writeMetadataToRepo, value);
        }


        /// <summary>
        /// When false, GetGames skips scanning and lists only what the cache file holds, or nothing
        /// if that file is absent.
        /// </summary>
        private bool requireScanRepo = true;

        public bool RequireScanRepo
        {
            get => requireScanRepo;
            set => SetValue(ref requireScanRepo, value);
        }

        // This setting demonstrates difference between Serializable setting and setting that won't be serialized
        // Both Loading and Saving plugin settings are handled by Playnite with this attribute.
        private bool optionThatWontBeSaved = false;

        [DontSerialize]
        public bool OptionThatWontBeSaved
        {
            get => optionThatWontBeSaved;
            set => SetValue(ref optionThatWontBeSaved, value);
        }
    }

    public class LocalGameLibrarySettingsViewModel : ObservableObject, ISettings
    {
        private readonly LocalGameLibrary plugin;

        /// <summary>
        /// Snapshot taken by BeginEdit; CancelEdit swaps it back in as the live settings object.
        /// </summary>
        private LocalGameLibrarySettings editingClone { get; set; }

        private LocalGameLibrarySettings settings;
        public LocalGameLibrarySettings Settings
        {
            get => settings;
            set
            {
                settings = value;
                OnPropertyChanged();
            }
        }

        public LocalGameLibrarySettingsViewModel(LocalGameLibrary plugin)
        {
            // Injecting your plugin instance is required for Save/Load method because Playnite saves data to a location based on what plugin requested the operation.
            this.plugin = plugin;

            // Load saved settings.
            var savedSettings = plugin.LoadPluginSettings<LocalGameLibrarySettings>();

            // LoadPluginSettings returns null if no saved data is available.
            if (savedSettings != null)
            {
                Settings = savedSettings;
            }
            else
            {
                Settings = new LocalGameLibrarySettings();
            }
        }

        public void BeginEdit()
        {
            // Code executed when settings view is opened and user starts editing values.
            editingClone = Serialization.GetClone(Settings);
        }

        /// <summary>
        /// The Settings instance is replaced, not copied into, so code needing current values must
        /// read Settings again, as GetGames does on each call.
        /// </summary>
        public void CancelEdit()
        {
            // Code executed when user decides to cancel any changes made since BeginEdit was called.
            Settings = editingClone;
        }

        public void EndEdit()
        {
            // Code executed when user decides to confirm changes made since BeginEdit was called.
            plugin.SavePluginSettings(Settings);
        }

        /// <summary>
        /// Always accepts; errors stays empty, so EndEdit always follows.
        /// </summary>
        public bool VerifySettings(out List<string> errors)
        {
            // Code execute when user decides to confirm changes made since BeginEdit was called.
            // Executed before EndEdit is called and EndEdit is not called if false is returned.
            // List of errors is presented to user if verification fails.
            errors = new List<string>();
            return true;
        }
    }

    /// <summary>
    /// Shape of InstalledGameMetadata.json in an install folder; its PID links that folder to the
    /// repository entry with the same PID.
    /// </summary>
    public class InstalledGameMetadata
    {
        public string PID { get; set; }
    }


    /// <summary>
    /// One record per repository folder, stored in the cache and in LocalGameMetadata.json.
    /// RepoPath is the full folder path and is the key for reusing a cached entry; PID is the
    /// folder's last name and becomes the game's GameId.
    /// </summary>
    public class LocalGameMetadata
    {
        public string Org;
        public string PID;
        public string SetupExec;
        public string RecommendedInstallFolderName;
        public string PlayExec;
        public string RepoPath;
    }

    public class LocalGameMetadataCollection: System.Collections.ObjectModel.Collection<LocalGameMetadata>
    {
    }


    /// <summary>
    /// Runs probes in the order they were added; the first non-null result wins, so an earlier
    /// probe shadows later ones for the same folder.
    /// </summary>
    public class LocalGameMetadataProbeManager
    {
        public LocalGameMetadataProbeManager()
        {
            this.probes.Add(new FitGirlRepackProbe());
        }

        private List<GameProbe> probes = new List<GameProbe>();

        public List<GameProbe> Probes
        {
            get => this.probes;
        }

        public LocalGameMetadata Probe(string gameFolderFullPath)
        {
            string PID = Utils.GetLastFolderName(gameFolderFullPath);

            foreach (var probe in this.probes)
            {

                var metadata = probe.Probe(gameFolderFullPath);

                if (metadata != null)
                {
                    return metadata;
                }
            }

            // No probe matched: the entry gets Org "Unknown", empty exec fields and an empty
            // install name, so GetGames names the game by its PID.
            return new LocalGameMetadata
            {
                Org = "Unknown",
                PID = PID,
                SetupExec = "",
                RecommendedInstallFolderName = "",
                PlayExec = "",
                RepoPath = gameFolderFullPath
            };
        }
    }

    public abstract class GameProbe
    {
        public abstract LocalGameMetadata Probe(string gameFolderFullPath);
    }

    public class FitGirlRepackProbe : GameProbe
    {
        public override LocalGameMetadata Probe(string gameFolderFullPath)
        {
            string PID = Utils.GetLastFolderName(gameFolderFullPath);
            // Matches when the folder name contains the bracketed repack tag. The install name is
            // that name with the tag removed and trimmed, so a folder named Foo followed by the
            // tag gives Foo.
            if (PID.Contains("[FitGirl Repack]"))
            {
                return new LocalGameMetadata
                {
                    Org = "FitGirl",
                    PID = PID,
                    SetupExec = "setup.exe",
                    RecommendedInstallFolderName = PID.Replace("[FitGirl Repack]", "").Trim(),
                    PlayExec = "",
                    RepoPath = gameFolderFullPath
                };
            }
            // Null hands the folder to the next probe, or to the manager's fallback entry.
            return null;
        }
    }

    public class LocalGameMetadataProvider : LibraryMetadataProvider
    {
        private IPlayniteAPI api = null;
        private readonly LocalGameLibrarySettings settings;
        private ILogger logger = LogManager.GetLogger();

        public LocalGameMetadataProvider(IPlayniteAPI api, LocalGameLibrarySettings settings) :
            base()
        {
            this.api = api;
            this.settings = settings;
        }

        public override GameMetadata GetMetadata(Game game)
        {
            return null;
        }
    }

    public class LocalGameLibrary : LibraryPlugin
    {
        private static readonly ILogger logger = LogManager.GetLogger();

        private LocalGameLibrarySettingsViewModel settings { get; set; }

        public override Guid Id { get; } = Guid.Parse("8b6e8dd9-5d09-4322-ba26-f808604154ae");

        public override string Name => "Local Game Library";

        public LocalGameLibrary(IPlayniteAPI api) : base(api)
        {
            settings = new LocalGameLibrarySettingsViewModel(this);
            Properties = new LibraryPluginProperties
            {
                HasSettings = true
            };
        }

        public override IEnumerable<GameMetadata> GetGames(LibraryGetGamesArgs args)
        {
            var current = settings.Settings;
            // A missing cache file yields an empty collection, not an error.
            var cached = File.Exists(current.MetadataCollectionCacheFilePath)
                ? Serialization.FromJsonFile<LocalGameMetadataCollection>(current.MetadataCollectionCacheFilePath)
                : new LocalGameMetadataCollection();
            var collection = cached;

            // A scan builds a fresh collection, so cached entries whose folders no longer exist
            // under any root drop out.
            if (current.RequireScanRepo)
            {
                var probeManager = new LocalGameMetadataProbeManager();
                collection = new LocalGameMetadataCollection();
                foreach (var repoRoot in current.RepoRoots)
                {
                    // A missing root only logs a warning, so one unreachable root does not stop
                    // the others.
                    if (!Directory.Exists(repoRoot))
                    {
                        logger.Warn($"Repository root {repoRoot} does not exist, skipped.");
                        continue;
                    }

                    foreach (var gameFolder in Directory.GetDirectories(repoRoot))
                    {
                        // Reuse needs an exact full-path match: a folder at C:\r\Foo reuses the
                        // cached entry whose RepoPath is C:\r\Foo. It is probed only when no such
                        // entry exists or ReProbe is set.
                        var metadata = (current.ReProbe ? null : cached.FirstOrDefault(a => a.RepoPath == gameFolder))
                            ?? probeManager.Probe(gameFolder);
                        if (current.WriteMetadataToRepo)
                        {
                            // Written on every scan, whether the entry is cached or freshly
                            // probed, replacing any existing file.
                            Utils.WriteJsonFile(Path.Combine(gameFolder, "LocalGameMetadata.json"), metadata);
                        }

                        collection.Add(metadata);
                    }
                }

                // Rewrites the cache after the full scan, so a later call with scanning off lists
                // exactly this result.
                Utils.WriteJsonFile(current.MetadataCollectionCacheFilePath, collection);
            }

            // Install folders by the PID that their InstalledGameMetadata.json names.
            var installDirectories = new Dictionary<string, string>();
            // A missing library root leaves the map empty, so every game reports as not installed.
            if (Directory.Exists(current.LibraryRoot))
            {
                foreach (var installFolder in Directory.GetDirectories(current.LibraryRoot))
                {
                    var installedMetadataFile = Path.Combine(installFolder, "InstalledGameMetadata.json");
                    if (File.Exists(installedMetadataFile))
                    {
                        // Indexer assignment: if two folders name the same PID, the later one in
                        // directory order wins.
                        installDirectories[Serialization.FromJsonFile<InstalledGameMetadata>(installedMetadataFile).PID] = installFolder;
                    }
                }
            }

            var games = new List<GameMetadata>();
            foreach (var metadata in collection)
            {
                // On a miss installDirectory stays null, and that null becomes the game's
                // InstallDirectory.
                var isInstalled = installDirectories.TryGetValue(metadata.PID, out var installDirectory);
                // One entry per collection record; a record with an empty install name, such as a
                // fallback entry, shows its PID as the name.
                games.Add(new GameMetadata
                {
                    GameId = metadata.PID,
                    Name = string.IsNullOrEmpty(metadata.RecommendedInstallFolderName) ? metadata.PID : metadata.RecommendedInstallFolderName,
                    IsInstalled = isInstalled,
                    InstallDirectory = installDirectory
                });
            }

            return games;
        }

        public override ISettings GetSettings(bool firstRunSettings)
        {
            return settings;
        }

        public override UserControl GetSettingsView(bool firstRunView)
        {
            return new LocalGameLibrarySettingsView();
        }

        public override LibraryMetadataProvider GetMetadataDownloader()
        {
            // Receives the settings instance that is current at call time.
            return new LocalGameMetadataProvider(PlayniteApi, settings.Settings);
        }
    }

}
