// The browser plug-in's part: starts MP_SL's App, passes typed commands to its page and shows the playlist.
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using MP_SL;
using Telerik.Windows.Controls;

// Start creates the App and raises Startup in one input; the cast on the next line needs App's
// Startup handling to have set RootVisual to a MainPage.
SilverlightHost.Start(() => new App());
var page = (MainPage)Application.Current.RootVisual;
var player = (RadMediaPlayer)page.FindName("player");
var add = ((Grid)page.FindName("LayoutRoot")).Children.OfType<RadButton>().First(b => "Add".Equals(b.Content));
Show();
// Lines are trimmed, and the loop ends at end of input, where ReadLine gives null, or at quit.
for (string line; (line = Console.ReadLine()?.Trim()) != null && line != "quit";)
{
    if (line == "add")
    {
        // Going through Input lets an escaping exception reach the app's UnhandledException
        // handler, and it runs dispatcher-queued work before Show reads the state.
        SilverlightHost.Input(add.Press);
    }
    else if (line == "fullscreen")
    {
        SilverlightHost.Input(() => player.IsFullScreen = !player.IsFullScreen);
    }
    else
    {
        Console.WriteLine("Commands: add (press the Add button), fullscreen (the player's full-screen switch), quit");
        continue;
    }
    Show();
}
SilverlightHost.Stop();

void Show()
{
    Console.WriteLine("Full screen: " + (Application.Current.Host.Content.IsFullScreen ? "on" : "off"));
    foreach (MediaItem item in player.ItemsSource)
    {
        var chapters = item.Chapters.Select(c => c.Title + " at " + c.Position);
        Console.WriteLine($"{item.Title} | {item.Source} | {item.VideoStretch} | width {item.VideoWidth} | {string.Join(", ", chapters)}");
    }
}
