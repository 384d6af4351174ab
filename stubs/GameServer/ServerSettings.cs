// Stand-in for the game server (a host these machines lack): its settings, read from a JSON file.
// Data file paths are relative to the settings file's folder. ClientVersion is the version a client
// logs in with; NeighbourActsAfterSeconds the seconds after which the neighbour answers the player's
// call for help on a tree and buys what the player put on sale (0: never).
using System.IO;
using Newtonsoft.Json;

namespace GameServer
{
    public class ServerSettings
    {
        public string Host;
        public int Port;
        public int HttpPort;
        public string AdminDataFile;
        public string PlayerDataFile;
        public string OtherPlayersFile;
        public string ClientVersion;
        public int NeighbourActsAfterSeconds;

        [JsonIgnore]
        public string DataFolder;

        public string HttpBaseUrl
        {
            get { return "http://" + Host + ":" + HttpPort + "/"; }
        }

        public string AdminDataUrl
        {
            get { return HttpBaseUrl + "admin"; }
        }

        public static ServerSettings Load(string path)
        {
            ServerSettings settings = JsonConvert.DeserializeObject<ServerSettings>(File.ReadAllText(path));
            settings.DataFolder = Path.GetDirectoryName(Path.GetFullPath(path));
            return settings;
        }

        public string DataPath(string file)
        {
            return Path.Combine(DataFolder, file);
        }
    }
}
