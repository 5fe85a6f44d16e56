// Stand-in for the backend SDK's remote config client. The server is a folder on this machine:
// each <name>.json in it is served as that config, and ABTests.json maps each AB test to its groups.
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace Wooga.Services.ConfigService
{
    public static class RemoteConfigClient
    {
        private const string AB_TESTS = "ABTests";

        /// <summary>
        /// The server's folder, relative to the working directory.
        /// </summary>
        public static string ServerFolder = "ConfigServer";

        /// <summary>
        /// The configs as JSON texts by name, or null when the server cannot be reached. Adds to
        /// abTests the client's group of each test: the pinned one ("test:group"), else the first.
        /// </summary>
        public static Dictionary<string, string> Fetch(string abTestPinning, List<SbsAbTestConfig> abTests)
        {
            if (!Directory.Exists(ServerFolder))
            {
                return null;
            }
            var configs = new Dictionary<string, string>();
            foreach (string file in Directory.GetFiles(ServerFolder, "*.json"))
            {
                configs[Path.GetFileNameWithoutExtension(file)] = File.ReadAllText(file);
            }

            string abTestsJson;
            if (configs.TryGetValue(AB_TESTS, out abTestsJson))
            {
                configs.Remove(AB_TESTS);
                string[] pinning = abTestPinning.Split(':');
                foreach (KeyValuePair<string, string[]> test in JsonConvert.DeserializeObject<Dictionary<string, string[]>>(abTestsJson))
                {
                    string group = pinning[0] == test.Key ? pinning[1] : test.Value[0];
                    abTests.Add(new SbsAbTestConfig { Name = test.Key, Group = group });
                }
            }
            return configs;
        }
    }
}
