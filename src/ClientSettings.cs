/*
 * Stores the close-window preference as JSON in a per-user application-data folder. Load falls
 * back to defaults when no file exists, and Save writes the whole object back.
 */
using System;
using System.IO;
using System.Web.Script.Serialization;
using RemoteGPTClientGUI;

namespace RemoteGPTClientCore
{
    sealed class ClientSettings
    {
        public ClientCloseAction CloseAction { get; set; }

        static string FilePath
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "RemoteGPTClient", "settings.json"); }
        }

        public static ClientSettings Load()
        {
            return File.Exists(FilePath) ? new JavaScriptSerializer().Deserialize<ClientSettings>(File.ReadAllText(FilePath)) : new ClientSettings();
        }

        public void Save()
        {
            // WriteAllText fails if the folder is missing, so the folder is created first.
            Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
            File.WriteAllText(FilePath, new JavaScriptSerializer().Serialize(this));
        }
    }
}
