/*
 * Each test gets a fresh temporary folder, which holds both its files and the app's settings. Each
 * test then opens MainActivity with an intent and checks the outcome: the About page for a .sal
 * file; an Error dialog whose OK finishes the activity for other or unreadable files; and nothing
 * for a launcher start. Further tests cover reloading on a new intent, saving settings on destroy,
 * and finishing on CloseApp.
 */
using System;
using System.IO;
using Android.App;
using Android.Content;
using HideIt.Droid;
using HideIt.Models;
using HideIt.Services;
using HideIt.Views;
using Xamarin.Forms;
using Xunit;

namespace HideIt.Tests
{
    // Drives MainActivity through the stand-in host, as Android does when a user opens a file.
    public class MainActivityTests : IDisposable
    {
        /// <summary>
        /// The name is random per instance, and xUnit builds a new instance for every test, so each
        /// test works in its own folder.
        /// </summary>
        readonly string _folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        public MainActivityTests()
        {
            Directory.CreateDirectory(_folder);
            // The app's data folder, where the settings file is kept.
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", _folder);
        }

        public void Dispose()
        {
            // The recursive delete also removes the settings XML that Destroy writes there.
            Directory.Delete(_folder, true);
        }

        string MakeFile(string name)
        {
            var path = Path.Combine(_folder, name);
            // Three arbitrary bytes; these tests only need the file to exist.
            File.WriteAllBytes(path, new byte[] { 1, 2, 3 });
            return path;
        }

        static Intent ViewIntent(string path, bool content = false)
        {
            var uri = new Uri(path);
            return new Intent(Intent.ActionView, Android.Net.Uri.Parse(content ? "content://hideit.files" + uri.AbsolutePath : uri.AbsoluteUri));
        }

        static MainActivity Open(string path, bool content = false)
        {
            return Activity.Start<MainActivity>(ViewIntent(path, content));
        }

        static void AssertAboutPageLoaded(MainActivity activity)
        {
            var app = Assert.IsType<HideItApp>(activity.LoadedApplication);
            var page = Assert.IsType<AboutPage>(Assert.IsType<NavigationPage>(app.MainPage).CurrentPage);
            Assert.Equal("About", page.Title);
            // A successful open must not also show a dialog.
            Assert.Null(activity.ShownDialog);
        }

        static void AssertErrorClosesActivity(MainActivity activity, string message)
        {
            Assert.Null(activity.LoadedApplication);
            Assert.Equal("Error", activity.ShownDialog.Title);
            Assert.Contains(message, activity.ShownDialog.Message);
            // The activity stays open until OK is pressed; the press is what finishes it.
            Assert.False(activity.IsFinishing);
            activity.ShownDialog.PressPositiveButton();
            Assert.True(activity.IsFinishing);
        }

        [Fact]
        public void OpeningSalFileByFileUriLoadsAboutPage()
        {
            AssertAboutPageLoaded(Open(MakeFile("notes.sal")));
        }

        [Fact]
        public void OpeningSalFileByContentUriLoadsAboutPage()
        {
            AssertAboutPageLoaded(Open(MakeFile("notes.sal"), content: true));
        }

        [Theory]
        [InlineData("notes.SAL")]
        [InlineData("notes.txt")]
        public void OtherFileTypeShowsErrorThatClosesActivity(string name)
        {
            // Rejecting "notes.SAL" shows the tests expect the .sal extension to match
            // case-sensitively.
            AssertErrorClosesActivity(Open(MakeFile(name)), "Unsupported file type");
        }

        [Fact]
        public void UnreadableFileShowsErrorThatClosesActivity()
        {
            // The file is never written, so reading fails, and the message must name the file.
            AssertErrorClosesActivity(Open(Path.Combine(_folder, "missing.sal")), "missing.sal");
        }

        [Fact]
        public void LauncherStartLoadsNothing()
        {
            // A MAIN intent carries no data URI, so neither an app nor a dialog is expected.
            var activity = Activity.Start<MainActivity>(new Intent(Intent.ActionMain));

            Assert.Null(activity.LoadedApplication);
            Assert.Null(activity.ShownDialog);
        }

        [Fact]
        public void NewIntentLoadsNewApp()
        {
            var activity = Open(MakeFile("notes.sal"));
            var first = activity.LoadedApplication;

            activity.NewIntent(ViewIntent(MakeFile("other.sal")));

            AssertAboutPageLoaded(activity);
            // The second intent must build a new HideItApp, not reuse the first.
            Assert.NotSame(first, activity.LoadedApplication);
        }

        [Fact]
        public void DestroyingActivitySavesSettings()
        {
            // Before any save, loading finds no file and returns defaults without writing one.
            Assert.IsType<AppSettings>(SettingsManager.LoadSettings());
            var activity = Open(MakeFile("notes.sal"));
            // Opening alone must not write settings.
            Assert.Empty(Directory.GetFiles(_folder, "*.xml"));

            activity.Destroy();

            // Destroy writes exactly one XML file, and it loads back as AppSettings.
            Assert.Single(Directory.GetFiles(_folder, "*.xml"));
            Assert.IsType<AppSettings>(SettingsManager.LoadSettings());
        }

        [Fact]
        public void CloseAppFinishesActivity()
        {
            var activity = Open(MakeFile("notes.sal"));

            activity.CloseApp();

            // CloseApp finishes the activity directly, with no dialog in between.
            Assert.True(activity.IsFinishing);
        }
    }
}
