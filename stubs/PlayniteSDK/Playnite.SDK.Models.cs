// Stand-in for the host's SDK (Playnite.SDK.Models): the game records that the plug-in reads and returns.
namespace Playnite.SDK.Models
{
    public class Game
    {
    }

    public class GameMetadata
    {
        public string GameId { get; set; }
        public string Name { get; set; }
        public bool IsInstalled { get; set; }
        public string InstallDirectory { get; set; }
    }
}
