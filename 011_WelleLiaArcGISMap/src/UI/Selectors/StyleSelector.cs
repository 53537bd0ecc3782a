/*
 * Picks a WPF style for each chart data point bound to a MapDataSeries. The style fills pie slices
 * (Path) or bars (Border) with a tiled brush built from the series' pattern and the configured
 * chart palette. Styles are cached by CombinedDataSplitFieldValue, so series sharing that value
 * share one style. The cache is emptied when Configuration is replaced or its ChartPalette
 * property changes, so the next request rebuilds from the new palette. Configuration must be set
 * before any MapDataSeries point is styled, because the builder reads it directly.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using Telerik.Charting;
using WelleLia.ArcGISMap.Models;
using WelleLia.ArcGISMap.UI.Selectors.Interfaces;
using WelleLia.CubeBrowser.Data.Configuration.Map;
using Brush = System.Drawing.Brush;
using Color = System.Windows.Media.Color;
using FontFamily = System.Windows.Media.FontFamily;
using Image = System.Drawing.Image;
using Path = System.Windows.Shapes.Path;
using Pen = System.Drawing.Pen;
using Point = System.Windows.Point;

namespace WelleLia.ArcGISMap.UI.Selectors;

public class StyleSelector : System.Windows.Controls.StyleSelector, IStyleSelector
{
    /// <summary>
    /// Maps CombinedDataSplitFieldValue to its built style, so each value's style is created once
    /// until the cache is cleared.
    /// </summary>
    private readonly Dictionary<string, Style> _stylesCache = new Dictionary<string, Style>();
    private MapChartConfiguration _configuration;

    public MapChartConfiguration Configuration
    {
        get => _configuration;
        set
        {
            // Moves the PropertyChanged subscription from the old configuration to the new one, so
            // only the current configuration can clear the cache, then drops styles built from the
            // old one.
            if (_configuration != value)
            {
                if (_configuration != null)
                {
                    _configuration.PropertyChanged -= ConfigurationOnPropertyChanged;
                }
                _configuration = value;
                if (_configuration != null)
                {
                    _configuration.PropertyChanged += ConfigurationOnPropertyChanged;
                }
                ClearStyleCache();
            }
        }
    }

    /// <summary>The chart passes each point; a point bound to a MapDataSeries gets that series' style.</summary>
    public override Style SelectStyle(object item, DependencyObject container)
    {
        // Any other item falls back to the base selector.
        return (item as DataPoint)?.DataItem is MapDataSeries mapDataSeries ? SelectStyle(mapDataSeries) : base.SelectStyle(item, container);
    }

    protected Style SelectStyle(MapDataSeries mapDataSeries)
    {
        if (!_stylesCache.TryGetValue(mapDataSeries.CombinedDataSplitFieldValue, out var style))
        {
            System.Windows.Media.Brush foreground = new SolidColorBrush(Color.FromRgb(mapDataSeries.Pattern.RedText, mapDataSeries.Pattern.GreenText, mapDataSeries.Pattern.BlueText));
            double fontSize = mapDataSeries.Pattern.FontSize;
            FontFamily fontFamily = new FontFamily(mapDataSeries.Pattern.FontName);
            // FontStyle is compared against single codes: 1 bold, 2 italic, 4 underline, 8
            // strikethrough. A value such as 3 equals none of them and gives plain text.
            FontWeight fontWeight = mapDataSeries.Pattern.FontStyle == 1 ? FontWeights.Bold : FontWeights.Normal;
            System.Windows.FontStyle fontStyle = mapDataSeries.Pattern.FontStyle == 2 ? System.Windows.FontStyles.Italic : System.Windows.FontStyles.Normal;
            FontStretch fontStretch = FontStretches.Normal;
            TextDecorationCollection textDecorationCollection = mapDataSeries.Pattern.FontStyle == 4 ? System.Windows.TextDecorations.Underline : mapDataSeries.Pattern.FontStyle == 8 ? System.Windows.TextDecorations.Strikethrough : null;
            // The series text is measured only to size the brush tile; the TextBlock inside the
            // tile shows an empty string.
            var textSize = new FormattedText(
                mapDataSeries.CombinedDataSplitFieldValue,
                CultureInfo.CurrentUICulture,
                FlowDirection.LeftToRight,
                new Typeface(fontFamily, fontStyle, fontWeight, fontStretch), fontSize,
                foreground, 1);

            // Tile width is the text width plus the pattern's WhiteSpace, and height is the
            // pattern's Height, each at least 8 units; e.g. text 30 wide with WhiteSpace 4 and
            // Height 5 gives a 34 by 8 tile.
            double width = Math.Max(textSize.Width + mapDataSeries.Pattern.WhiteSpace, 8);
            double height = Math.Max(mapDataSeries.Pattern.Height, 8);

            // The palette brush depends on the point's series index and total series count, and is
            // swapped for its transparent version when TransparentFill is set.
            var legendBrush = Configuration.ChartPalette.GetBrush(mapDataSeries.Pattern, mapDataSeries.DataSeriesIndex, mapDataSeries.DataPoint.AllDataSeriesCount);
            if (Configuration.ChartPalette.TransparentFill)
            {
                legendBrush = Configuration.ChartPalette.GetTransparentBrush(legendBrush);
            }
            // Converts the System.Drawing brush to WPF: a TextureBrush becomes an ImageBrush of
            // its image, and any other brush is read as a SolidBrush with its ARGB copied.
            System.Windows.Media.Brush legendBackground = legendBrush is not TextureBrush
                ? new SolidColorBrush(System.Windows.Media.Color.FromArgb(((SolidBrush)legendBrush).Color.A, ((SolidBrush)legendBrush).Color.R, ((SolidBrush)legendBrush).Color.G, ((SolidBrush)legendBrush).Color.B))
                : new ImageBrush(BitmapToImageSource(((TextureBrush)legendBrush).Image));

            StackPanel visualLegend = new StackPanel
            {
                Background = legendBackground,
                Children =
                {
                    new TextBlock()
                    {
                        Text = string.Empty,
                        FontFamily = fontFamily,
                        FontSize = fontSize,
                        FontWeight = fontWeight,
                        FontStyle = fontStyle,
                        TextDecorations = textDecorationCollection,
                        Foreground = foreground,
                        Padding = new Thickness(1)
                    }
                }
            };

            // Tiles the legend panel across the shape in absolute units, rotated 270 degrees for
            // bar charts.
            VisualBrush brush = new VisualBrush
            {
                TileMode = System.Windows.Media.TileMode.Tile,
                Viewport = new Rect(new Point(0, 0), new Point(width, height)),
                ViewportUnits = BrushMappingMode.Absolute,
                Transform = new RotateTransform(Configuration.ChartType == EMapPointChartType.Bar ? 270 : 0),
                Stretch = System.Windows.Media.Stretch.Fill,
                Visual = visualLegend
            };
            Pen legendPen = null;
            System.Windows.Media.Brush borderBrush = null;
            // Border settings exist only when the palette draws borders. The pen's brush is read
            // as a SolidBrush for the stroke colour, and its width becomes the stroke or border
            // thickness.
            if (Configuration.ChartPalette.DrawBorder)
            {
                legendPen = Configuration.ChartPalette.GetPen(mapDataSeries.Pattern, true, mapDataSeries.DataSeriesIndex, mapDataSeries.DataPoint.AllDataSeriesCount);
                if (Configuration.ChartPalette.TransparentFill)
                {
                    legendPen = Configuration.ChartPalette.GetTransparentPen(legendPen);
                }
                borderBrush = new SolidColorBrush(System.Windows.Media.Color.FromArgb(((SolidBrush)legendPen.Brush).Color.A, ((SolidBrush)legendPen.Brush).Color.R, ((SolidBrush)legendPen.Brush).Color.G, ((SolidBrush)legendPen.Brush).Color.B));
            }

            // Chart types other than Pie and Bar leave style null, and that null is cached and
            // returned for later requests.
            switch (Configuration.ChartType)
            {
                case EMapPointChartType.Pie:
                    style = new Style(typeof(Path))
                    {
                        Setters = { new Setter(Path.FillProperty, brush) }
                    };
                    if (borderBrush != null)
                    {
                        style.Setters.Add(new Setter(Path.StrokeProperty, borderBrush));
                        style.Setters.Add(new Setter(Path.StrokeThicknessProperty, (double)legendPen.Width));
                    }
                    break;

                case EMapPointChartType.Bar:
                    style = new Style(typeof(Border))
                    {
                        Setters = { new Setter(Border.BackgroundProperty, brush) }
                    };
                    if (borderBrush != null)
                    {
                        style.Setters.Add(new Setter(Border.BorderBrushProperty, borderBrush));
                        style.Setters.Add(new Setter(Border.BorderThicknessProperty, new Thickness(legendPen.Width)));
                    }
                    break;
            }

            // The key was just found absent, so Add cannot collide within this call.
            _stylesCache.Add(mapDataSeries.CombinedDataSplitFieldValue, style);
        }
        return style;
    }

    private void ConfigurationOnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
    {
        // Only a ChartPalette change clears the cache; other configuration changes, such as
        // ChartType, leave cached styles in place.
        if (propertyChangedEventArgs.PropertyName == "ChartPalette")
        {
            ClearStyleCache();
        }
    }

    private void ClearStyleCache()
    {
        _stylesCache.Clear();
    }

    /// <summary>
    /// Encodes the System.Drawing image as PNG in memory and loads it as a WPF bitmap.
    /// </summary>
    private System.Windows.Media.Imaging.BitmapImage BitmapToImageSource(Image image)
    {
        using var memory = new MemoryStream();
        image.Save(memory, System.Drawing.Imaging.ImageFormat.Png);
        // Rewinds the stream so the decoder reads the PNG from its start.
        memory.Position = 0;

        var bitmapImage = new System.Windows.Media.Imaging.BitmapImage();
        bitmapImage.BeginInit();
        bitmapImage.StreamSource = memory;
        // OnLoad reads all pixels during EndInit, so the stream can be disposed when the method
        // returns; Freeze makes the bitmap read-only and usable from other threads.
        bitmapImage.CacheOption = System.Windows.Media.Imaging.BitmapCacheOption.OnLoad;
        bitmapImage.EndInit();
        bitmapImage.Freeze();
        return bitmapImage;
    }
}
