/*
 * Loads and saves AppSettings as XML in HideIt.settings.xml under the local application-data
 * folder. Loading when no file exists returns new defaults and writes nothing. Saving replaces any
 * earlier file.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using HideIt.Models;

namespace HideIt.Services
{
    public static class SettingsManager
    {
        /// <summary>
        /// The path is recomputed on each access. SpecialFolderOption.Create makes the folder exist
        /// first, so saving needs no separate directory step.
        /// </summary>
        static string SettingsPath => Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create),
            "HideIt.settings.xml");

        public static AppSettings LoadSettings()
        {
            var path = SettingsPath;
            if (!File.Exists(path))
            {
                return new AppSettings();
            }
            using (var stream = File.OpenRead(path))
            {
                return (AppSettings)new XmlSerializer(typeof(AppSettings)).Deserialize(stream);
            }
        }

        public static void SaveSettings(AppSettings settings)
        {
            using (var stream = File.Create(SettingsPath))
            {
                new XmlSerializer(typeof(AppSettings)).Serialize(stream, settings);
            }
        }
    }
}
