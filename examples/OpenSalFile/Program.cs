// Does Android's part when a user opens PATH with HideIt: starts MainActivity with an ACTION_VIEW
// intent for the file (a content URI with --content) and prints what the user would see.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Android.App;
using Android.Content;
using HideIt.Droid;
using Xamarin.Forms;

var file = new Uri(Path.GetFullPath(args[0]));
var uri = args.Contains("--content") ? "content://hideit.files" + file.AbsolutePath : file.AbsoluteUri;
var activity = Activity.Start<MainActivity>(new Intent(Intent.ActionView, Android.Net.Uri.Parse(uri)));

if (activity.LoadedApplication?.MainPage is NavigationPage navigation)
{
    Console.WriteLine($"Page: {navigation.CurrentPage.Title}");
    foreach (var label in Descendants(navigation.CurrentPage).OfType<Label>())
    {
        Console.WriteLine($"  {label.FormattedText}");
    }
}
if (activity.ShownDialog is AlertDialog dialog)
{
    Console.WriteLine($"Dialog: {dialog.Title}: {dialog.Message}");
    dialog.PressPositiveButton();
    Console.WriteLine("Pressed OK");
}
Console.WriteLine($"Activity finished: {activity.IsFinishing}");
activity.Destroy();

static IEnumerable<Element> Descendants(Element element) =>
    ((IElementController)element).LogicalChildren.SelectMany(child => Descendants(child).Prepend(child));
