/*
 * Settings object that SettingsManager writes as XML; its only member is an event.
 */
using System;

namespace HideIt.Models
{
    public class AppSettings
    {
        public event EventHandler SaveAppSettings;
    }
}
