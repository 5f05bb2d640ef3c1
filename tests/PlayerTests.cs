/*
 * Drives two Silverlight media player apps through a test host and checks their named controls
 * against the MediaElement's state. Each test starts its own app with Part.Start, then alternates
 * host.Wait, host.Click and host.Slide with assertions made through the Text, Content and Value
 * helpers. The tests treat host.Wait(n) as n seconds of playback. The custom player (001) is
 * started with no parameters and opens its welcome clip, while PrisaZo (008) gets an initParams
 * string whose keys decide what it plays. The output writer holds message box and media error
 * lines, and several tests expect it to stay empty.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Xunit;

/// <summary>The media players: 001, the custom player, and 008, the player the site hosts.</summary>
public class PlayerTests
{
    /// <summary>
    /// An initParams string for PrisaZo that has every key it reads. {0} is the clip file name and
    /// {1} the FileType, for example Music for an mp3.
    /// </summary>
    const string Site = "FileName={0},FileTitle=SAMPLE ARTIST,IsEffect=False,EffectType=0,FileType={1},ImageFile=http://www.ixvazo.example/silverlight/";

    /// <summary>
    /// Starts the custom player with no initParams and returns the MediaElement named ItemPlayer,
    /// so tests can compare the UI with the real playback state.
    /// </summary>
    static (PluginHost Host, StringWriter Output, MediaElement Player) Start001()
    {
        var (host, output) = Part.Start(typeof(SilverlightApplicationCustomMediaPlayer.App), "001_SilverlightApplicationCustomMedi");
        return (host, output, host.Find<MediaElement>("ItemPlayer"));
    }

    static string Text(PluginHost host, string name) { return host.Find<TextBlock>(name).Text; }
    static object Content(PluginHost host, string name) { return host.Find<ContentControl>(name).Content; }
    static double Value(PluginHost host, string name) { return host.Find<Slider>(name).Value; }

    [Fact]
    public void CustomPlayerOpensTheWelcomeClipShowsItsLengthAndTracksThePosition()
    {
        var (host, output, player) = Start001();

        Assert.Equal("Welcome to media-portal.example", Text(host, "Title"));
        Assert.Equal("00:00:06", Text(host, "FullTime"));
        Assert.Equal(MediaElementState.Playing, player.CurrentState);
        host.Wait(3);
        Assert.Equal("00:00:03", Text(host, "Status"));
        // The position slider runs from 0 to 1 as a fraction of the clip. After 3 seconds of the
        // 6-second welcome clip it should read 3/6 = 0.5, compared to 9 decimal places.
        Assert.Equal(3 / player.NaturalDuration.TimeSpan.TotalSeconds, Value(host, "sliderPosition"), 9);
        Assert.Equal("||", Content(host, "ButtonPlay"));
        Assert.Equal("", output.ToString());
    }

    [Fact]
    public void CustomPlayerPausesPlaysFromTheSliderAndRewindsAtTheEnd()
    {
        var (host, _, player) = Start001();

        // Pausing at 2 seconds and then waiting 1 more second must leave the position at exactly
        // 2.0, which shows that a pause freezes the clock.
        host.Wait(2);
        host.Click("ButtonPlay");
        host.Wait(1);
        Assert.Equal((">", MediaElementState.Paused, 2.0), (Content(host, "ButtonPlay"), player.CurrentState, player.Position.TotalSeconds));
        // The slider is moved while the clip is paused, and Play then seeks to that fraction. With
        // a 6-second clip, 0.5 resumes at 3 seconds.
        host.Find<Slider>("sliderPosition").Value = 0.5;
        host.Click("ButtonPlay");
        Assert.Equal(("||", MediaElementState.Playing), (Content(host, "ButtonPlay"), player.CurrentState));
        Assert.Equal(player.NaturalDuration.TimeSpan.TotalSeconds / 2, player.Position.TotalSeconds, 6);
        // From 3 seconds, a further 3.1 seconds runs past the 6-second end. The player must then
        // stop, rewind to 0, reset the slider and show the play sign again.
        host.Wait(3.1);
        Assert.Equal((">", MediaElementState.Stopped, 0.0, 0.0), (Content(host, "ButtonPlay"), player.CurrentState, player.Position.TotalSeconds, Value(host, "sliderPosition")));
    }

    [Fact]
    public void CustomPlayerSeeksWhenTheSliderThumbIsReleased()
    {
        var (host, _, player) = Start001();

        host.Wait(1);
        // Releasing the thumb at 0.5 seeks straight away, without a Play click. Half a second
        // later the position is half the duration plus 0.5, so playback carries on after the seek.
        host.Slide("sliderPosition", 0.5);
        Assert.Equal(player.NaturalDuration.TimeSpan.TotalSeconds / 2, player.Position.TotalSeconds, 6);
        host.Wait(0.5);
        Assert.Equal(player.NaturalDuration.TimeSpan.TotalSeconds / 2 + 0.5, player.Position.TotalSeconds, 6);
    }

    [Fact]
    public void CustomPlayerStepsTheVolumeAndMutesAndRestoresIt()
    {
        var (host, _, player) = Start001();

        // The volume slider runs 0 to 100 and maps to MediaElement.Volume by dividing by 100.
        // Increment adds 0.1, so 50 becomes 50.1 and 0.501, and two decrements give 49.9 and
        // 0.499.
        Assert.Equal((50.0, 0.5), (Value(host, "sliderVolume"), player.Volume));
        host.Click("ButtonIncrement");
        Assert.Equal(50.1, Value(host, "sliderVolume"));
        Assert.Equal(0.501, player.Volume, 9);
        host.Click("ButtonDecrement");
        host.Click("ButtonDecrement");
        Assert.Equal(0.499, player.Volume, 9);
        host.Click("ButtonSpeaker");
        Assert.Equal(("Off", true), (Content(host, "ButtonSpeaker"), player.IsMuted));
        // Volume is forced to 0 while muted to show that unmuting puts back the level kept from
        // before the mute, 0.499, and not the current player value.
        player.Volume = 0;
        host.Click("ButtonSpeaker");
        Assert.Equal(("On", false), (Content(host, "ButtonSpeaker"), player.IsMuted));
        Assert.Equal(0.499, player.Volume, 9);
    }

    [Fact]
    public void CustomPlayerTogglesFullScreen()
    {
        var (host, _, _) = Start001();

        host.Click("ButtonFullScreen");
        Assert.True(host.App.Host.Content.IsFullScreen);
        host.Click("ButtonFullScreen");
        Assert.False(host.App.Host.Content.IsFullScreen);
    }

    [Theory]
    [InlineData("ButtonFirst", "CreaToon.wmv", "HOAT HINH", 6)]
    [InlineData("ButtonPrevious", "NhuDaDauYeu.wma", "NHU DA DAU YEU-DAM VINH HUNG", 24)]
    [InlineData("ButtonNext", "EmNhoAnhNhieuHon.mp3", "EM NHO ANH NHIEU HON-CAM LY", 24)]
    [InlineData("ButtonLast", "Masks.wmv", "HOAT HINH MASKS", 6)]
    public void CustomPlayerClipButtonsOpenTheirClipUnderItsTitle(string button, string clip, string title, int seconds)
    {
        var (host, output, player) = Start001();

        host.Wait(1);
        host.Click(button);
        // Each clip button loads its own file and title and plays it from zero. The expected
        // duration is checked only to whole seconds.
        Assert.Equal((clip, title, MediaElementState.Playing), (player.Source.OriginalString, Text(host, "Title"), player.CurrentState));
        Assert.Equal(seconds, player.NaturalDuration.TimeSpan.TotalSeconds, 0);
        Assert.Equal(TimeSpan.Zero, player.Position);
        Assert.Equal("", output.ToString());
    }

    [Fact]
    public void CustomPlayerOpenAndRepeatAreNotDoneYet()
    {
        var (host, output, _) = Start001();

        host.Click("ButtonOpen");
        host.Click("ButtonRepeat");
        Assert.Equal("MessageBox: You will do.\nMessageBox: You will do.\n", output.ToString());
    }

    [Theory]
    [InlineData("FileName=NHUDADAUYEU.wma,FileTitle=DAM VINH HUNG,IsEffect=False,EffectType=0,FileType=Music,ImageFile=x", "GARSABEX Informatics Solutions", "NHUDADAUYEU.wma", true, "")]
    [InlineData("FileName=Masks.wmv,FileTitle=SAMPLE ARTIST,IsEffect=False,EffectType=0,FileType=Video,ImageFile=x", "GARSABEX Informatics Solutions", "Masks.wmv", false, "")]
    [InlineData("", "EDUCATION.IXVAZO.COM", "", false, "")]
    [InlineData("FileName=Masks.wmv,FileTitle=SAMPLE ARTIST,IsEffect=False,EffectType=0,FileType=Video", "EDUCATION.IXVAZO.COM", "nhudadauyeu.wma", true, "MessageBox: Error: Paremeters are wrong.\r")]
    [InlineData("FileName=Masks.wmv,FileTitle=SAMPLE ARTIST,IsEffect=yes,EffectType=0,FileType=Video,ImageFile=x", "EDUCATION.IXVAZO.COM", "nhudadauyeu.wma", true, "MessageBox: Error: Paremeters are wrong.\r")]
    public void PrisaZoPlaysTheClipItsInitParamsNameOrFallsBackToItsDefault(string initParams, string title, string clip, bool picture, string message)
    {
        // The third argument is passed to PrisaZo as its initParams. A complete Music string shows
        // the RCV picture, a Video string hides it, and an empty string leaves the player closed
        // with no source. A string that lacks ImageFile, or has an IsEffect that is not a boolean,
        // produces a message box and a fallback clip with the picture shown.
        var (host, output) = Part.Start(typeof(PrisaZo.App), "008_PrisaZo", initParams);
        var player = host.Find<MediaElement>("ItemPlayer");
        var image = host.Find<Image>("RCV");

        // StartsWith is used because the expected message ends in a carriage return and more
        // output may follow. An empty expectation accepts any output.
        Assert.StartsWith(message, output.ToString());
        Assert.DoesNotContain("Error AG_E", output.ToString());
        // The Title shown is a fixed text chosen by the case, not the FileTitle value passed in.
        Assert.Equal((title, clip), (Text(host, "Title"), player.Source.OriginalString));
        Assert.Equal(clip == "" ? MediaElementState.Closed : MediaElementState.Playing, player.CurrentState);
        Assert.Equal(picture ? Visibility.Visible : Visibility.Collapsed, image.Visibility);
        // The picture is one of the numbered jpg files under silverlight/, and the pattern accepts
        // any digit from 1 to 9.
        if (picture) Assert.Matches("^silverlight/[1-9].jpg$", image.Source.ToString());
    }

    [Fact]
    public void PrisaZoStartsTheVolumeAtFiftyAndSharesThePlayerControls()
    {
        var (host, _) = Part.Start(typeof(PrisaZo.App), "008_PrisaZo", string.Format(Site, "Masks.wmv", "Video"));
        var player = host.Find<MediaElement>("ItemPlayer");

        // PrisaZo starts at the same volume as the custom player: slider 50 and Volume 0.5.
        // FullTime shows the 6-second length of Masks.wmv.
        Assert.Equal((50.0, 0.5, "00:00:06"), (Value(host, "sliderVolume"), player.Volume, Text(host, "FullTime")));
        host.Wait(1);
        // Seeking to half (3 seconds), then pausing for 1 second and resuming, must leave the
        // position at exactly half, so the pause held the clock still.
        host.Slide("sliderPosition", 0.5);
        host.Click("ButtonPlay");
        host.Wait(1);
        host.Click("ButtonPlay");
        Assert.Equal(MediaElementState.Playing, player.CurrentState);
        Assert.Equal(player.NaturalDuration.TimeSpan.TotalSeconds / 2, player.Position.TotalSeconds, 6);
        // One increment followed by two speaker clicks ends unmuted with volume 0.501, and a
        // single full-screen click turns full screen on.
        host.Click("ButtonIncrement");
        host.Click("ButtonSpeaker");
        host.Click("ButtonSpeaker");
        host.Click("ButtonFullScreen");
        Assert.Equal((false, true), (player.IsMuted, host.App.Host.Content.IsFullScreen));
        Assert.Equal(0.501, player.Volume, 9);
        // Starting from 3 seconds, 3.5 more seconds passes the end of the 6-second clip, so the
        // player stops and the slider resets to 0.
        host.Wait(3.5);
        Assert.Equal((MediaElementState.Stopped, 0.0), (player.CurrentState, Value(host, "sliderPosition")));
    }

    [Fact]
    public void PrisaZoSkipsTenSecondsEitherWayAndSwitchesToItsTwoSongs()
    {
        var (host, _) = Part.Start(typeof(PrisaZo.App), "008_PrisaZo", string.Format(Site, "Hello.mp3", "Music"));
        var player = host.Find<MediaElement>("ItemPlayer");

        // In PrisaZo, Next and Previous jump 10 seconds instead of changing clip. From 2 seconds
        // Next gives 12, one Previous gives 2, and a second Previous is clamped to 0 rather than
        // going below zero.
        host.Wait(2);
        host.Click("ButtonNext");
        Assert.Equal(12, player.Position.TotalSeconds, 6);
        host.Click("ButtonPrevious");
        host.Click("ButtonPrevious");
        Assert.Equal(0, player.Position.TotalSeconds);
        // After 15 seconds of play, a 10-second jump past the end stops the player. The short wait
        // lets the stop register before the play button is checked.
        host.Wait(15);
        host.Click("ButtonNext");
        host.Wait(0.01);
        Assert.Equal((MediaElementState.Stopped, ">"), (player.CurrentState, Content(host, "ButtonPlay")));
        // First and Last are the buttons that switch songs here. Each one loads its mp3 or wma
        // with a fixed title and keeps the picture visible.
        host.Click("ButtonFirst");
        Assert.Equal(("NhuDaDauYeu.wma", "MR. DAM VINH HUNG", MediaElementState.Playing), (player.Source.OriginalString, Text(host, "Title"), player.CurrentState));
        host.Click("ButtonLast");
        Assert.Equal(("EmNhoAnhNhieuHon.mp3", "MRS. CAM LY", Visibility.Visible), (player.Source.OriginalString, Text(host, "Title"), host.Find<Image>("RCV").Visibility));
    }

    [Fact]
    public void PrisaZoReportsAMissingClipAndItsControlsLeaveItUnopened()
    {
        var (host, output) = Part.Start(typeof(PrisaZo.App), "008_PrisaZo", string.Format(Site, "Missing.wmv", "Video"));
        var player = host.Find<MediaElement>("ItemPlayer");

        // Play, a slider release and a skip on a clip that failed to load each leave it closed at
        // position zero. The output must hold exactly one media error line, from the failed open.
        host.Click("ButtonPlay");
        host.Slide("sliderPosition", 0.5);
        host.Click("ButtonNext");
        Assert.Equal("MediaError AG_E_NETWORK_ERROR Missing.wmv\n", output.ToString());
        Assert.Equal((MediaElementState.Closed, TimeSpan.Zero), (player.CurrentState, player.Position));
    }
}
