using Newtonsoft.Json;
using System;
using System.IO;

namespace Admin_Panel_Escrow.Configs
{
    /// <summary>
    /// The remembered sign-in, kept as a small JSON file beside the program. "null" in a field
    /// means nothing is remembered, which is also what Load leaves when no file was saved.
    /// </summary>
    class Config
    {
        private static readonly string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "config.json");

        public string Email { get; set; } = "null";
        public string Password { get; set; } = "null";

        public void Load()
        {
            if (File.Exists(path))
            {
                JsonConvert.PopulateObject(File.ReadAllText(path), this);
            }
        }

        public void Save()
        {
            File.WriteAllText(path, JsonConvert.SerializeObject(this));
        }
    }
}
