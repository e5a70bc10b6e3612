/*
 * Opens a file passed to this Android activity by a view intent, reads its bytes and provider
 * metadata into a SalFileReference, and then builds the Forms application with services registered
 * from this activity. ConfigureServices registers the current values of _appSettings and
 * _salFileReference, so both must be set before Startup.Init receives it. Settings are loaded once
 * in OnCreate and saved on each SaveAppSettings event and again in OnDestroy. Any failure while
 * opening shows an error dialog whose OK button finishes the activity.
 */
using System;

using Android.App;
using Android.Content.PM;
using Android.Runtime;
using Android.OS;
using HideIt.Services;
using Android.Content;
using HideIt.Models;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using Android.Provider;
using Android.Database;
using Microsoft.Extensions.DependencyInjection;
using Xamarin.Forms.Internals;

namespace HideIt.Droid
{
    /// <summary>
    /// The content filter matches on MIME type alone, so any octet-stream can arrive here; the .sal
    /// name check in LaunchApplication rejects the others. The file filter lists separate path
    /// patterns for names with extra dots before .sal.
    /// </summary>
    [IntentFilter(new[] { Intent.ActionView }, DataScheme = "content", DataMimeTypes = new[] { "application/octet-stream" }, Categories = new[] { Intent.CategoryDefault })]
    [IntentFilter(new[] { Intent.ActionView, }, DataHost = "*", DataMimeType = "*/*", DataScheme = "file", DataPathPatterns = new[] { ".*\\.sal", ".*\\..*\\.sal", ".*\\..*\\..*\\.sal" }, Categories = new[] { Intent.CategoryDefault })]
    [Activity(Label = "HideIt", Icon = "@drawable/hide", Theme = "@style/MainTheme", MainLauncher = false, ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation, LaunchMode = LaunchMode.SingleTop)]
    public class MainActivity : global::Xamarin.Forms.Platform.Android.FormsAppCompatActivity, ICloseApp
    {
        // The same instance is registered as a singleton, so changes made through the app are what
        // gets saved.
        AppSettings _appSettings;
        // Replaced on each handled view intent before the application is rebuilt.
        SalFileReference _salFileReference;
        HideItApp _hideItApp;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            // The layout resources are assigned before base.OnCreate so the base activity can use
            // them.
            TabLayoutResource = Resource.Layout.Tabbar;
            ToolbarResource = Resource.Layout.Toolbar;

            base.OnCreate(savedInstanceState);

            Xamarin.Essentials.Platform.Init(this, savedInstanceState);
            global::Xamarin.Forms.Forms.Init(this, savedInstanceState);

            _appSettings = SettingsManager.LoadSettings();
            // Every SaveAppSettings event writes the settings at once, and OnDestroy writes them
            // again.
            _appSettings.SaveAppSettings += AppSettings_SaveAppSettings;

            LaunchApplication(Intent, true);
        }

        void ConfigureServices(Microsoft.Extensions.Hosting.HostBuilderContext context, Microsoft.Extensions.DependencyInjection.IServiceCollection services)
        {
            services.AddTransient<IFingerprintManager, HideIt.Droid.MyFingerPrint.MyFingerPrintManager>();
            services.AddSingleton(_appSettings);
            services.AddSingleton(_salFileReference);
            // The activity is exposed as both Context and ICloseApp, so shared code can show
            // dialogs through it or end it.
            services.AddSingleton((Context)this);
            services.AddSingleton<ICloseApp>(this);
        }

        public void CloseApp()
        {
            Finish();
        }

        private void AppSettings_SaveAppSettings(object sender, EventArgs e)
        {
            SettingsManager.SaveSettings(_appSettings);
        }

        protected override void OnDestroy()
        {
            SettingsManager.SaveSettings(_appSettings);
            base.OnDestroy();
        }

        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
        {
            Xamarin.Essentials.Platform.OnRequestPermissionsResult(requestCode, permissions, grantResults);

            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
        }

        protected override void OnNewIntent(Intent intent)
        {
            // A second .sal file opened while the activity is on top builds a new application
            // around the new file reference.
            LaunchApplication(intent);
        }

        void LaunchApplication(Intent intent, bool onCreate = false)
        {
            // An ActionMain intent skips loading entirely, so no Forms application is loaded for
            // it.
            if (intent.Action != Intent.ActionMain)
            {
                try
                {
                    // A null intent.Data or an unreadable stream throws here, and the catch below
                    // reports it.
                    _salFileReference = new SalFileReference()
                    {
                        MetaData = new IntentFileMetaData(intent.Data.Path, this.GetIntentMetaData(intent)),
                        CryptedContent = this.GetIntentFileContent(intent)
                    };
                    // This check runs only after the whole file has been read; a document name
                    // such as "notes.txt" throws, and the message "Unsupported file type" is shown
                    // in the dialog.
                    if (!_salFileReference.MetaData.DocumentName.EndsWith(".sal"))
                    {
                        throw new Exception("Unsupported file type");
                    }

                    _hideItApp = (HideItApp)Startup.Init(ConfigureServices);
                    LoadApplication(_hideItApp);
                }
                catch (Exception e)
                {
                    Android.Util.Log.Verbose("hideit", e.ToString());
                    this.MessageBox("Error", e.Message, () => Finish());
                }
            }
        }
    }

    public static class Extensions
    {
        /// <summary>
        /// The dialog cannot be dismissed with back or an outside tap, so only its buttons close
        /// it. The Cancel button is added only when a negative action is given.
        /// </summary>
        public static Android.App.AlertDialog MessageBox(this Android.Content.Context context, string title, string message, Action positive, string okMessage = "Ok", Action negative = null, string cancelMessage = "Cancel")
        {
            using (var messageBox = new AlertDialog.Builder(context))
            {
                messageBox
                    .SetMessage(message)
                    .SetCancelable(false)
                    .SetTitle(title)
                    .SetPositiveButton(okMessage, (o, e) => { positive(); });
                if (negative != null)
                {
                    messageBox.SetNegativeButton(cancelMessage, (o, e) => { negative(); });
                }
                var dialog = messageBox.Create();
                dialog.Show();
                return dialog;
            }
        }

        public static byte[] GetIntentFileContent(this Android.Content.Context context, Android.Content.Intent intent)
        {
            // The whole file is read into memory, and disposing the stream closes the input.
            using (var stream = context.ContentResolver.OpenInputStream(intent.Data))
            {
                using (MemoryStream ms = new MemoryStream())
                {
                    stream.CopyTo(ms);
                    return ms.ToArray();
                }
            }
        }

        /// <summary>
        /// Non-content schemes such as file give an empty dictionary. For content URIs only the
        /// first row is read, and each column is stored as a string under its column name. Add
        /// would throw on a repeated column name.
        /// </summary>
        public static Dictionary<string, string> GetIntentMetaData(this Android.Content.Context context, Android.Content.Intent intent)
        {
            var metadata = new Dictionary<string, string>();
            if (!"content".Equals(intent.Data.Scheme, StringComparison.OrdinalIgnoreCase))
            {
                return metadata;
            }

            ICursor cursor = null;
            try
            {
                cursor = context.ContentResolver.Query(intent.Data, null, null, null, null);
                if (cursor == null)
                {
                    return metadata;
                }
                if (cursor.MoveToFirst())
                {
                    cursor.GetColumnNames().ForEach(p => metadata.Add(p, cursor.GetString(cursor.GetColumnIndex(p))));
                }
                return metadata;
            }
            finally
            {
                // The cursor is closed on every path, including the early returns and any
                // exception from reading the columns.
                if (cursor != null)
                {
                    cursor.Close();
                }
            }
        }
    }
}
