/*
 * Runs Apps through Part.Start and checks what they build or share: the grid form of part 007 is
 * compared cell by cell, and a theory makes a Rendering handler throw inside each of eleven Apps,
 * then checks the one "page script:" line the App writes, which carries the escaped message.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Xunit;

/// <summary>What the Apps share: starting through the host, and reporting an unhandled error to the page.</summary>
public class AppTests
{
    [Fact]
    public void GridFormPlacesLabelsFieldsAndButtonInTheirCells()
    {
        var (host, _) = Part.Start(typeof(AddSilverlightControlsToGrid.App), "007_AddSilverlightControlsToGrid");
        var grid = host.Find<Grid>("FormLayoutGrid");

        Assert.Equal(new[] { "Auto", "150" }, grid.ColumnDefinitions.Select(c => c.Width.ToString()));
        Assert.Equal(new[] { "50", "50", "50", "50" }, grid.RowDefinitions.Select(r => r.Height.ToString()));
        // Each entry is the type name, any TextBlock text or Button content, then row, column and
        // column span, so "TextBlock  3,0,2" is an empty TextBlock on row 3 spanning both columns.
        Assert.Equal(new[]
        {
            "TextBlock User Name:  0,0,1", "TextBox  0,1,1", "TextBlock Password:  1,0,1", "PasswordBox  1,1,1",
            "Button Sign-in 2,1,1", "TextBlock  3,0,2",
        }, grid.Children.Select(e => e.GetType().Name + " " + (e as TextBlock)?.Text + (e as Button)?.Content + " "
            + e.GetValue(Grid.RowProperty) + "," + e.GetValue(Grid.ColumnProperty) + "," + e.GetValue(Grid.ColumnSpanProperty)));
    }

    static string ReportAfterFault(Type app, string folder)
    {
        var (host, output) = Part.Start(app, folder);
        // The handler starts as null so the lambda can name itself, and it unsubscribes before
        // throwing, so the exception is raised in one frame only.
        EventHandler fault = null;
        fault = (s, e) => { CompositionTarget.Rendering -= fault; throw new Exception("a \"b\" c\\d\r\ne\nf"); };
        CompositionTarget.Rendering += fault;
        // The wait lets Rendering fire; afterwards the host must still be running, so the App
        // handled the error rather than stopping.
        host.Wait(0.1);
        Assert.False(host.Stopped);
        // Single fails unless exactly one output line starts with "page script:".
        return output.ToString().Split(Environment.NewLine).Single(l => l.StartsWith("page script:"));
    }

    [Theory]
    [InlineData(typeof(SilverlightApplicationCustomMediaPlayer.App), "001_SilverlightApplicationCustomMedi")]
    [InlineData(typeof(SilverlightApplicationImageFlip.App), "002_SilverlightApplicationImageFlip")]
    [InlineData(typeof(SilverlightApplicationImageFlick.App), "003_SilverlightApplicationImageFlick")]
    [InlineData(typeof(SilverlightApplicationWaterEffect.App), "004_SilverlightApplicationWaterEffec")]
    [InlineData(typeof(SilverlightApplicationImageSponge.App), "005_SilverlightApplicationImageSpong")]
    [InlineData(typeof(SilverlightApplicationImageExplodent.App), "006_SilverlightApplicationImageExplo")]
    [InlineData(typeof(AddSilverlightControlsToGrid.App), "007_AddSilverlightControlsToGrid")]
    [InlineData(typeof(PrisaZo.App), "008_PrisaZo")]
    [InlineData(typeof(SilverlightApplicationImageElastic.App), "009_SilverlightApplicationImageElast")]
    [InlineData(typeof(SilverlightApplicationRandomPolygon.App), "010_SilverlightApplicationRandomPoly")]
    [InlineData(typeof(SilverlightApplicationTextEffect.App), "011_SilverlightApplicationTextEffect")]
    public void ErrorReportDoublesBackslashesAndEscapesQuotesAndEveryLineBreak(Type app, string folder)
    {
        string report = ReportAfterFault(app, folder);

        // From the message a "b" c\d, CR LF, e, LF, f the report should read a 'b' c\\d\ne\nf:
        // quotes become apostrophes, the backslash is doubled, and both CR LF and a lone LF become
        // the two characters \n, followed by the stack trace after "   at ".
        Assert.StartsWith("page script: throw new Error(\"Unhandled Error in Silverlight 2 Application a 'b' c\\\\d\\ne\\nf   at ", report);
        Assert.EndsWith("\");", report);
    }
}
