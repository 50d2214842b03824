using System;
using System.IO;

namespace Cosmetic.Tests
{
    /// <summary>Where the checkout is, found from the test assembly upwards.</summary>
    public static class Repo
    {
        public const int DatabasePort = 14330;

        public static readonly string Root = Find(AppDomain.CurrentDomain.BaseDirectory);

        private static string Find(string folder)
        {
            while (!File.Exists(Path.Combine(folder, "Cosmetic.sln"))) folder = Path.GetDirectoryName(folder);
            return folder;
        }
    }
}
