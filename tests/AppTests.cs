/*
 * Drives the App as its users would: each test starts a fresh App through SilverlightHost and then
 * acts only through Input calls. Playlist reads the clips from the player's ItemsSource. Layout
 * flattens each clip into one space-separated string, so whole clips compare against the Odd and
 * Even constants. The tests check the starting playlist, the Add button, the link between the
 * player's and the host's full-screen flags, and the unhandled-error path.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using MP_SL;
using Telerik.Windows.Controls;
using Xunit;

// One class: Application.Current is one static, so these must not run in parallel.
public class AppTests
{
    /// <summary>
    /// Each constant is what Layout yields for a clip: its source, stretch and width, then each
    /// chapter's title and position.
    /// </summary>
    private const string Odd = "http://localhost:20536/Wildlife.wmv UniformToFill 200 Bears 00:00:05 Pinguins 00:00:15";
    private const string Even = "http://localhost:20536/Wildlife.wmv None NaN Pigs 00:00:03 Pigens 00:00:20";

    private static MainPage Start()
    {
        SilverlightHost.Start(() => new App());
        return (MainPage)Application.Current.RootVisual;
    }

    private static MediaItem[] Playlist(MainPage page)
    {
        return ((RadMediaPlayer)page.FindName("player")).ItemsSource.Cast<MediaItem>().ToArray();
    }

    private static string Layout(MediaItem item)
    {
        var chapters = item.Chapters.Select(c => c.Title + " " + c.Position);
        return $"{item.Source} {item.VideoStretch} {item.VideoWidth} " + string.Join(" ", chapters);
    }

    [Fact]
    public void OpeningThePageShowsTheEightStartingClips()
    {
        MediaItem[] items = Playlist(Start());
        // Titles run from Wildlife 1 to Wildlife 8 and layouts alternate; clip 3, for example,
        // gives 3 % 2 == 1 and so takes Odd.
        Assert.Equal(Enumerable.Range(1, 8).Select(n => "Wildlife " + n), items.Select(i => i.Title));
        Assert.Equal(Enumerable.Range(1, 8).Select(n => n % 2 == 1 ? Odd : Even), items.Select(Layout));
    }

    [Fact]
    public void AddAppendsTheNextClipWithTheOddLayout()
    {
        MainPage page = Start();
        // Single rather than First, so a second button whose Content is "Add" fails the test.
        RadButton add = ((Grid)page.FindName("LayoutRoot")).Children.OfType<RadButton>().Single(b => "Add".Equals(b.Content));
        SilverlightHost.Input(add.Press);
        SilverlightHost.Input(add.Press);
        MediaItem[] items = Playlist(page);
        // Skip(8) steps past the starting clips. The two presses must give clips 9 and 10 both
        // with the Odd layout, even though 10 would take Even in the starting alternation.
        Assert.Equal(new[] { "Wildlife 9", "Wildlife 10" }, items.Skip(8).Select(i => i.Title));
        Assert.Equal(new[] { Odd, Odd }, items.Skip(8).Select(Layout));
    }

    [Fact]
    public void PlayerFullScreenSwitchTogglesThePluginFullScreen()
    {
        var player = (RadMediaPlayer)Start().FindName("player");
        SilverlightHost.Input(() => player.IsFullScreen = true);
        Assert.True(Application.Current.Host.Content.IsFullScreen);
        SilverlightHost.Input(() => player.IsFullScreen = false);
        Assert.False(Application.Current.Host.Content.IsFullScreen);
        // Escape: the host leaves full screen with no notice to the player, which stays on.
        SilverlightHost.Input(() => player.IsFullScreen = true);
        SilverlightHost.Input(() => Application.Current.Host.Content.IsFullScreen = false);
        // The player still holds true after the host's escape, so this false is a real change and
        // raises FullScreenChanged; the assertion checks that the host stays off.
        SilverlightHost.Input(() => player.IsFullScreen = false);
        Assert.False(Application.Current.Host.Content.IsFullScreen);
    }

    [Fact]
    public void UnhandledExceptionIsHandledAndReportedAsScriptError()
    {
        Start();
        TextWriter standardError = Console.Error;
        var error = new StringWriter();
        // Standard error is swapped because the stub's Eval writes the script there, and it is
        // restored before asserting.
        Console.SetError(error);
        SilverlightHost.Input(() => throw new InvalidOperationException("a \"quoted\"\r\nline"));
        Console.SetError(standardError);
        // The double quotes in the message must become single quotes and the CRLF an escaped \n,
        // so the text sits inside a JavaScript string literal.
        Assert.StartsWith("throw new Error(\"Unhandled Error in Silverlight Application a 'quoted'\\nline", error.ToString());
    }
}
