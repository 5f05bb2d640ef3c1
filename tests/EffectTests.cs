/*
 * Starts one App per test, advances the host clock with Wait and feeds pointer input with Mouse,
 * then checks the element tree at chosen moments; each wait adds to the ones before, so checkpoint
 * times are cumulative, while Picture reads which image a tile shows and Tree supplies positions.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using Xunit;

/// <summary>The picture effects and shapes of parts 002–006 and 009–011, each as its App starts it.</summary>
public class EffectTests
{
    /// <summary>
    /// A tile is either a Rectangle filled with an ImageBrush or a Panel whose first child is an
    /// Image; either way the image source's text is returned, and any other element throws on the
    /// cast.
    /// </summary>
    static string Picture(UIElement tile)
    {
        return tile is Rectangle r ? ((ImageBrush)r.Fill).ImageSource.ToString() : ((Image)((Panel)tile).Children[0]).Source.ToString();
    }

    [Fact]
    public void ImageFlipFlipsTilesOutAndInTileAfterTileAndCyclesThePictures()
    {
        var (host, output) = Part.Start(typeof(SilverlightApplicationImageFlip.App), "002_SilverlightApplicationImageFlip");
        var root = host.Find<Grid>("LayoutRoot");
        var back = (Canvas)root.Children[1];
        var front = (Canvas)root.Children[2];

        // Back holds 25 tiles all showing image1; front holds tiles with image2, invisible at
        // start.
        Assert.Equal(25, back.Children.Count);
        Assert.All(back.Children, t => Assert.Equal("images/image1.jpg", Picture(t)));
        Assert.All(front.Children, t => Assert.Equal("images/image2.jpg", Picture(t)));
        Assert.All(front.Children, t => Assert.Equal(0, t.Opacity));
        host.Wait(0.5);
        // Half a second in, a lower index is more faded, so tile 0 flips ahead of tile 5 and tile
        // 5 ahead of tile 24.
        Assert.True(back.Children[0].Opacity < back.Children[5].Opacity && back.Children[5].Opacity < back.Children[24].Opacity);
        // At 4 s every back tile is flat and transparent and every front tile fully shown, each to
        // nine decimal places.
        host.Wait(3.5);
        Assert.All(back.Children, t => Assert.Equal(0, ((ScaleTransform)t.RenderTransform).ScaleX, 9));
        Assert.All(back.Children, t => Assert.Equal(0, t.Opacity, 9));
        Assert.All(front.Children, t => Assert.Equal(1, t.Opacity, 9));
        // At 6 s both layers have moved on one picture, and at 12 s back shows image3 while front
        // wraps round to image1.
        host.Wait(2);
        Assert.Equal(new[] { "images/image2.jpg", "images/image3.jpg" }, new[] { Picture(back.Children[0]), Picture(front.Children[0]) });
        host.Wait(6);
        Assert.Equal(new[] { "images/image3.jpg", "images/image1.jpg" }, new[] { Picture(back.Children[0]), Picture(front.Children[0]) });
        Assert.DoesNotContain("Error", output.ToString());
    }

    [Fact]
    public void ImageFlickCoversTwoCellsFadesInAndShrinksBackTowardItsCell()
    {
        var (host, output) = Part.Start(typeof(SilverlightApplicationImageFlick.App), "003_SilverlightApplicationImageFlick");
        var flick = (UserControl)host.Find<Grid>("LayoutRoot").Children[0];
        var cells = Tree.All<Border>(flick);
        var cover = Tree.All<Rectangle>(flick).Single();

        // The nine cells hold image0 to image8 in three columns 183 apart.
        Assert.Equal(Enumerable.Range(0, 9).Select(i => "./images/image" + i + ".jpg"), cells.Select(b => ((Image)b.Child).Source.ToString()));
        Assert.Equal(new[] { 0, 183, 366, 0, 183, 366, 0, 183, 366.0 }, cells.Select(Tree.Left));
        host.Wait(4.01);
        // At 4.01 s the cover is 364 by 264, that is 2 × 183 − 2 and 2 × 133 − 2, and nearly
        // transparent.
        Assert.Equal(new[] { 364, 264, 0.03 }, new[] { cover.Width, cover.Height, cover.Opacity });
        // Character 14 of "./images/imageN.jpg" is the digit N, the cell whose picture the cover
        // shows.
        int pos = Picture(cover)[14] - '0';
        host.Wait(1);
        Assert.Equal(0.75, cover.Opacity, 9);
        host.Wait(1.6);
        Assert.InRange(cover.Width, 182, 363);
        // A cover from the last column or row keeps its far edge at 549 or 399 as it shrinks; any
        // other keeps its near edge 2 past the cell's corner. For pos 5, column 2 and row 1, Left
        // is 549 − Width and Top is 1 × 133 + 2 = 135.
        Assert.Equal(pos % 3 == 2 ? 549 - cover.Width : pos % 3 * 183 + 2, Tree.Left(cover), 9);
        Assert.Equal(pos / 3 == 2 ? 399 - cover.Height : pos / 3 * 133 + 2, Tree.Top(cover), 9);
        Assert.DoesNotContain("Error", output.ToString());
    }

    [Fact]
    public void WaterEffectLayersFollowThePointerDeeperLayersMoreSlowly()
    {
        var (host, output) = Part.Start(typeof(SilverlightApplicationWaterEffect.App), "004_SilverlightApplicationWaterEffec");
        var water = (UserControl)host.Find<Canvas>("LayoutRoot").Children[0];
        var layers = ((Canvas)water.Content).Children;
        EllipseGeometry Clip(int i) => (EllipseGeometry)layers[i].Clip;

        // Sixteen layers, the last drawn on top.
        Assert.Equal(16, layers.Count);
        host.Mouse("move", 100, 50);
        host.Wait(0.05);
        // The top layer stays at 0,0 with its clip centred right on the pointer.
        Assert.Equal(new[] { 0, 0, 100, 50.0 }, new[] { Tree.Left(layers[15]), Tree.Top(layers[15]), Clip(15).Center.X, Clip(15).Center.Y });
        // Layer 1 is offset to −70, −35 while its clip centre still lags near its start, somewhere
        // from 1 to 20.
        Assert.Equal(-70, Tree.Left(layers[1]), 9);
        Assert.Equal(-35, Tree.Top(layers[1]), 9);
        Assert.InRange(Clip(1).Center.X, 1, 20);
        // After 3 s the clip centre settles on the pointer in the layer's own coordinates: 100 −
        // (−70) = 170 and 50 − (−35) = 85.
        host.Wait(3);
        Assert.Equal(170, Clip(1).Center.X, 0);
        Assert.Equal(85, Clip(1).Center.Y, 0);
        Assert.DoesNotContain("Error", output.ToString());
    }

    [Fact]
    public void ImageSpongeThrowsEveryTileAlongADiagonalAndSpringsItBackHome()
    {
        var (host, output) = Part.Start(typeof(SilverlightApplicationImageSponge.App), "005_SilverlightApplicationImageSpong");
        var tiles = Tree.All<SilverlightApplicationImageSponge.GridImage>(host.App.RootVisual);

        Assert.Equal(25, tiles.Count);
        host.Mouse("down", 200, 200);
        // Right after the press each tile's shift is equal in X and Y, so it moves along a
        // diagonal, by 80 to 400 pixels.
        Assert.All(tiles, t => Assert.Equal(t.X - t.OriginalX, t.Y - t.OriginalY, 9));
        Assert.All(tiles, t => Assert.InRange(Math.Abs(t.X - t.OriginalX), 80, 400));
        host.Wait(0.1);
        Assert.Contains(tiles, t => ((RotateTransform)t.RenderTransform).Angle != 0);
        // After 10 s more every tile is home again with no rotation.
        host.Wait(10);
        Assert.All(tiles, t => Assert.Equal(new[] { t.OriginalX, t.OriginalY, 0 }, new[] { t.X, t.Y, ((RotateTransform)t.RenderTransform).Angle }));
        Assert.DoesNotContain("Error", output.ToString());
    }

    [Fact]
    public void ImageExplodeBreaksThePictureIntoTilesThatFlyUpAndFallOverTheNextPicture()
    {
        var (host, output) = Part.Start(typeof(SilverlightApplicationImageExplodent.App), "006_SilverlightApplicationImageExplo");
        var root = (Canvas)((UserControl)host.Find<Grid>("LayoutRoot").Children[0]).Content;
        var back = (Canvas)root.Children[0];
        var front = (Canvas)root.Children[1];

        Assert.Equal("images/image1.jpg", Picture(back));
        host.Wait(5);
        // Five seconds in, the back has moved on to image2 while the front holds 25 tiles still
        // showing image1.
        Assert.Equal("images/image2.jpg", Picture(back));
        var tiles = front.Children.Cast<SilverlightApplicationImageExplodent.ImageCavas>().ToList();
        Assert.Equal(25, tiles.Count);
        Assert.All(tiles, t => Assert.Equal("images/image1.jpg", Picture(t)));
        host.Wait(0.4);
        // i % 5 * 80 is taken as each tile's home Y, so a negative difference means the tile has
        // risen; two seconds later every tile is more than 400 below it.
        Assert.All(tiles.Select((t, i) => t.Y - i % 5 * 80), up => Assert.True(up < 0));
        host.Wait(2);
        Assert.All(tiles.Select((t, i) => t.Y - i % 5 * 80), down => Assert.True(down > 400));
        // At 25 s in all, back shows image1 again and the front tiles show image5.
        host.Wait(17.6);
        Assert.Equal("images/image1.jpg", Picture(back));
        Assert.Equal("images/image5.jpg", Picture(front.Children[0]));
        Assert.DoesNotContain("Error", output.ToString());
    }

    [Fact]
    public void ElasticRectangleCornerFollowsTheDragAndSpringsBackWhenReleased()
    {
        var (host, _) = Part.Start(typeof(SilverlightApplicationImageElastic.App), "009_SilverlightApplicationImageElast");
        var canvas = (Canvas)((UserControl)host.Find<Grid>("LayoutRoot").Children[0]).Content;
        var handles = canvas.Children.OfType<Ellipse>().ToList();
        // Each handle's Left and Top plus 10 is taken as its corner, printed with at most one
        // decimal.
        string Corners() => string.Join(" ", handles.Select(h => (Tree.Left(h) + 10).ToString("0.#") + "," + (Tree.Top(h) + 10).ToString("0.#")));

        // The corners start as the rectangle from 125,50 to 275,250.
        Assert.Equal("125,50 275,50 275,250 125,250", Corners());
        host.Mouse("down", 125, 50);
        host.Mouse("move", 60, 20);
        host.Wait(0.05);
        // Pressing on the first corner and moving to 60,20 moves that corner and the polygon's
        // first point with it.
        Assert.Equal("60,20 275,50 275,250 125,250", Corners());
        Assert.Equal("60,20 275,50 275,250 125,250", canvas.Children.OfType<Polygon>().Single().Points.ToString());
        host.Mouse("up", 60, 20);
        host.Wait(0.2);
        // 0.2 s after release the corner has left 60,20, and 5 s later all four are back home.
        Assert.NotEqual("60,20", Corners().Split(' ')[0]);
        host.Wait(5);
        Assert.Equal("125,50 275,50 275,250 125,250", Corners());
    }

    [Fact]
    public void RandomPolygonsGrowInABatchOfFiftyStaySixSecondsAndStartAgain()
    {
        var (host, _) = Part.Start(typeof(SilverlightApplicationRandomPolygon.App), "010_SilverlightApplicationRandomPoly");
        var canvas = (Canvas)((UserControl)host.Find<Grid>("LayoutRoot").Children[0]).Content;

        host.Wait(0.042);
        // At 0.042 s a single polygon exists, still at zero scale.
        Assert.Equal(0, ((ScaleTransform)canvas.Children.Single().RenderTransform).ScaleX);
        host.Wait(2.2);
        var polygons = canvas.Children.Cast<Polygon>().ToList();
        // By 2.242 s the batch holds 50 polygons of 3 to 10 points, first point 20 to 150 from
        // their origin, placed left of 400 and above 300 with alpha under 128.
        Assert.Equal(50, polygons.Count);
        Assert.All(polygons, p => Assert.InRange(p.Points.Count, 3, 10));
        Assert.All(polygons, p => Assert.InRange(Math.Sqrt(p.Points[0].X * p.Points[0].X + p.Points[0].Y * p.Points[0].Y), 20, 150));
        Assert.All(polygons, p => Assert.True(Tree.Left(p) < 400 && Tree.Top(p) < 300 && ((SolidColorBrush)p.Fill).Color.A < 128));
        host.Wait(2);
        // By 4.242 s all have grown to full scale.
        Assert.All(polygons, p => Assert.Equal(1, ((ScaleTransform)p.RenderTransform).ScaleX));
        host.Wait(3.8);
        // At 8.042 s all 50 remain, and by 8.242 s the canvas holds a new batch of one to five.
        Assert.Equal(50, canvas.Children.Count);
        host.Wait(0.2);
        Assert.InRange(canvas.Children.Count, 1, 5);
    }

    [Fact]
    public void TextEffectSpellsEachNameLetterByLetterAndMovesToTheNextEveryFiveSeconds()
    {
        var (host, _) = Part.Start(typeof(SilverlightApplicationTextEffect.App), "011_SilverlightApplicationTextEffect");
        var cover = host.Find<Canvas>("Cover");
        // The Cover canvas holds one Canvas per letter, whose first child is the TextBlock with
        // the letter shown.
        string Shown() => string.Concat(cover.Children.Cast<Canvas>().Select(letter => ((TextBlock)letter.Children[0]).Text));

        host.Wait(0.05);
        Assert.Equal("I", Shown());
        host.Wait(1.45);
        // At 1.5 s the whole name is shown, its 15 letters 26 apart starting at 12.
        Assert.Equal("Silverlight 3.0", Shown());
        Assert.Equal(Enumerable.Range(0, 15).Select(i => 12.0 + 26 * i), cover.Children.Select(Tree.Left));
        // The first letter's Canvas also holds ten more TextBlocks reading J to S, all faded out
        // and enlarged beyond scale 1.
        var copies = ((Canvas)cover.Children[0]).Children.Skip(1).ToList();
        Assert.Equal("JKLMNOPQRS", string.Concat(copies.Select(c => ((TextBlock)c).Text)));
        Assert.All(copies, c => Assert.True(c.Opacity <= 0 && ((ScaleTransform)c.RenderTransform).ScaleX > 1));
        // At 6.5 s the next name shows, and at 31.5 s the names have cycled back to the first.
        host.Wait(5);
        Assert.Equal("Expression Blend 3.0", Shown());
        host.Wait(25);
        Assert.Equal("Silverlight 3.0", Shown());
    }
}
