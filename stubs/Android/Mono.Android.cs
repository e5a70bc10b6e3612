// Stand-in for Mono.Android: only the members that HideIt's Android head calls, working on this
// machine's files, plus the host-side calls (marked "Host side") with which the example and the
// tests play Android's part. It is not Android.
using System;
using System.IO;
using Android.Content;
using Android.Content.PM;
using Android.Database;
using Android.OS;
using Android.Provider;

namespace Android.App
{
    public class Activity : Context
    {
        public Intent Intent { get; set; }

        public bool IsFinishing { get; private set; }

        public void Finish()
        {
            // This only sets the flag. Unlike Android, no OnDestroy follows.
            IsFinishing = true;
        }

        protected virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        protected virtual void OnNewIntent(Intent intent)
        {
        }

        protected virtual void OnDestroy()
        {
        }

        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults)
        {
        }

        // Host side: Android starts an activity for an intent, hands it a new one, and destroys it.
        public static T Start<T>(Intent intent) where T : Activity, new()
        {
            var activity = new T { Intent = intent };
            // Only OnCreate runs, with a null bundle. Android would go on to OnStart and OnResume.
            activity.OnCreate(null);
            return activity;
        }

        public void NewIntent(Intent intent)
        {
            OnNewIntent(intent);
        }

        public void Destroy()
        {
            OnDestroy();
        }
    }

    public class AlertDialog
    {
        readonly Context _context;
        EventHandler _positive;

        AlertDialog(Context context)
        {
            _context = context;
        }

        // Host side: what the user sees, and the press of the positive button.
        public string Title { get; private set; }

        public string Message { get; private set; }

        public void PressPositiveButton()
        {
            // Unlike Android, the press does not dismiss the dialog, so ShownDialog still holds
            // it.
            _positive(this, EventArgs.Empty);
        }

        public void Show()
        {
            // Nothing is displayed. Show only records the dialog in its context for the host side
            // to read.
            _context.ShownDialog = this;
        }

        public class Builder : IDisposable
        {
            readonly AlertDialog _dialog;

            public Builder(Context context)
            {
                _dialog = new AlertDialog(context);
            }

            public Builder SetTitle(string title)
            {
                _dialog.Title = title;
                return this;
            }

            public Builder SetMessage(string message)
            {
                _dialog.Message = message;
                return this;
            }

            /// <summary>
            /// Ignored here. Android uses it to decide whether the back key cancels the dialog.
            /// </summary>
            public Builder SetCancelable(bool cancelable)
            {
                return this;
            }

            public Builder SetPositiveButton(string text, EventHandler handler)
            {
                _dialog._positive = handler;
                return this;
            }

            /// <summary>
            /// Ignored, so no negative button exists, whereas Android adds one that runs the
            /// handler.
            /// </summary>
            public Builder SetNegativeButton(string text, EventHandler handler)
            {
                return this;
            }

            public AlertDialog Create()
            {
                return _dialog;
            }

            public void Dispose()
            {
            }
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public string Icon { get; set; }
        public string Theme { get; set; }
        public bool MainLauncher { get; set; }
        public ConfigChanges ConfigurationChanges { get; set; }
        public LaunchMode LaunchMode { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class IntentFilterAttribute : Attribute
    {
        public IntentFilterAttribute(string[] actions)
        {
        }

        public string[] Categories { get; set; }
        public string DataHost { get; set; }
        public string DataMimeType { get; set; }
        public string[] DataMimeTypes { get; set; }
        public string[] DataPathPatterns { get; set; }
        public string DataScheme { get; set; }
    }
}

namespace Android.Content
{
    public class Context
    {
        public ContentResolver ContentResolver { get; } = new ContentResolver();

        // Host side: the dialog last shown in this context.
        public App.AlertDialog ShownDialog { get; internal set; }
    }

    public class Intent
    {
        public const string ActionMain = "android.intent.action.MAIN";
        public const string ActionView = "android.intent.action.VIEW";
        public const string CategoryDefault = "android.intent.category.DEFAULT";

        public Intent(string action, Net.Uri uri = null)
        {
            Action = action;
            Data = uri;
        }

        public string Action { get; }

        public Net.Uri Data { get; }
    }

    // Serves file and content URIs alike from the file at the URI's path.
    public class ContentResolver
    {
        public Stream OpenInputStream(Net.Uri uri)
        {
            return File.OpenRead(uri.Path);
        }

        public ICursor Query(Net.Uri uri, string[] projection, string selection, string[] selectionArgs, string sortOrder)
        {
            var file = new FileInfo(uri.Path);
            // Ignores the projection and selection and always returns one row with the file's name
            // and length. Android would ask the URI's provider instead.
            return new RowCursor(new[] { OpenableColumns.DisplayName, OpenableColumns.Size }, new[] { file.Name, file.Length.ToString() });
        }

        class RowCursor : ICursor
        {
            readonly string[] _columns;
            readonly string[] _values;

            public RowCursor(string[] columns, string[] values)
            {
                _columns = columns;
                _values = values;
            }

            public bool MoveToFirst() => true;

            public string[] GetColumnNames() => _columns;

            public int GetColumnIndex(string columnName) => Array.IndexOf(_columns, columnName);

            public string GetString(int columnIndex) => _values[columnIndex];

            public void Close()
            {
            }
        }
    }
}

namespace Android.Content.PM
{
    public enum Permission
    {
    }

    [Flags]
    public enum ConfigChanges
    {
        Orientation = 0x80,
        ScreenSize = 0x400
    }

    public enum LaunchMode
    {
        SingleTop = 1
    }
}

namespace Android.Database
{
    public interface ICursor
    {
        bool MoveToFirst();
        string[] GetColumnNames();
        int GetColumnIndex(string columnName);
        string GetString(int columnIndex);
        void Close();
    }
}

namespace Android.Net
{
    public class Uri
    {
        readonly System.Uri _uri;

        Uri(System.Uri uri)
        {
            _uri = uri;
        }

        public static Uri Parse(string uriString)
        {
            return new Uri(new System.Uri(uriString));
        }

        public string Scheme => _uri.Scheme;

        public string Path => System.Uri.UnescapeDataString(_uri.AbsolutePath);
    }
}

namespace Android.OS
{
    public class Bundle
    {
    }
}

namespace Android.Provider
{
    public static class OpenableColumns
    {
        public const string DisplayName = "_display_name";
        public const string Size = "_size";
    }
}

namespace Android.Runtime
{
    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
    public sealed class GeneratedEnumAttribute : Attribute
    {
    }

    public static class ResourceIdManager
    {
        public static void UpdateIdValues()
        {
        }
    }
}

namespace Android.Util
{
    public static class Log
    {
        public static int Verbose(string tag, string msg)
        {
            // Writes to Trace rather than logcat and returns 0, where Android returns the number
            // of bytes written.
            System.Diagnostics.Trace.WriteLine(msg, tag);
            return 0;
        }
    }
}
