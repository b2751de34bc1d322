/*
 * Turns one named theme property into the value a WPF multi-binding shows, reading both the
 * property and the theme settings from one key/value string through KeyValue. The part of the
 * property name from its first underscore on picks the treatment. Size and position suffixes are
 * scaled from the editor resolution to the theme canvas, file suffixes become paths under the
 * theme's Media folder, and other suffixes pass the stored value through. Results are strings, or
 * null when inputs or canvas and theme settings are missing.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.IO;

namespace COMMUNITYconverters
{
    public class GetPropertyValue : System.Windows.Data.IMultiValueConverter
    {
        /// <summary>
        /// values[0] holds the theme settings string and values[1] the property name to look up in
        /// it.
        /// </summary>
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // Both inputs must be non-empty strings; a null entry gives null, and a non-string
            // entry throws at the casts below.
            if (System.String.IsNullOrEmpty(values[0]?.ToString()) || System.String.IsNullOrEmpty(values[1]?.ToString()))
            {
                return null;
            }

            string xmlGetThemeInfo = (string)values[0];
            string xmlGetPropertyName = (string)values[1];

            // Canvas size, theme location and the platform and game selection all come from the
            // same settings string as the property itself.
            string defaultCanvasW = xmlGetThemeInfo.KeyValue("CanvasW");
            string defaultCanvasH = xmlGetThemeInfo.KeyValue("CanvasH");
            string themePath = xmlGetThemeInfo.KeyValue("ThemePath");
            string themeName = xmlGetThemeInfo.KeyValue("ThemeName");
            string selectedPlatform = xmlGetThemeInfo.KeyValue("SelectedPlatform");
            string selectedGame = xmlGetThemeInfo.KeyValue("SelectedGame");

            // A canvas dimension that is missing or exactly the text "0", or a missing theme path
            // or name, yields null instead of a value.
            if (System.String.IsNullOrEmpty(defaultCanvasW) || System.String.IsNullOrEmpty(defaultCanvasH) || defaultCanvasW == "0" || defaultCanvasH == "0" || System.String.IsNullOrEmpty(themePath) || System.String.IsNullOrEmpty(themeName))
            {
                return null;
            }

            string pWValue = "";
            double xResolution = 0;
            double yResolution = 0;

            // This raw value is what gets returned when the suffix matches none of the cases
            // below.
            pWValue = xmlGetThemeInfo.KeyValue(xmlGetPropertyName);

            string xmlGetPropertyNameEnding = "";
            int propertyNameLength = xmlGetPropertyName.Length;
            // The suffix runs from the first underscore to the end, so "Logo_X" gives "_X" but
            // "Game_Logo_X" gives "_Logo_X", which matches no case; with no underscore the suffix
            // stays empty.
            int firstUnderscore = xmlGetPropertyName.IndexOf("_", 0);
            if (firstUnderscore != -1)
            {
                int endingLength = propertyNameLength - firstUnderscore;
                xmlGetPropertyNameEnding = xmlGetPropertyName.Substring(firstUnderscore, endingLength);
            }

            if (xmlGetPropertyNameEnding == "_X" || xmlGetPropertyNameEnding == "_Y" || xmlGetPropertyNameEnding == "_W" || xmlGetPropertyNameEnding == "_H" || xmlGetPropertyNameEnding == "_V" || xmlGetPropertyNameEnding == "_HorizontalSpacing" || xmlGetPropertyNameEnding == "_VerticalSpacing" || xmlGetPropertyNameEnding == "_FontSize" || xmlGetPropertyNameEnding == "_BorderThickness" || xmlGetPropertyNameEnding == "_CornerRadius" || xmlGetPropertyNameEnding == "_BorderThickness" || xmlGetPropertyNameEnding == "_EffectShadowDepth")
            {
                // Scale factors are canvas size over editor resolution: a canvas width of 1920
                // with Editor_ResolutionW 960 gives xValue 2.
                double xCanvasW = double.Parse(defaultCanvasW);
                double yCanvasH = double.Parse(defaultCanvasH);
                xResolution = double.Parse(xmlGetThemeInfo.KeyValue("Editor_ResolutionW"));
                yResolution = double.Parse(xmlGetThemeInfo.KeyValue("Editor_ResolutionH"), System.Globalization.CultureInfo.InvariantCulture.NumberFormat);

                double xValue = 0;
                double yValue = 0;

                try
                {
                    xValue = (xCanvasW / xResolution);
                }
                catch
                {
                    xValue = 0;
                }

                try
                {
                    yValue = (yCanvasH / yResolution);
                }
                catch
                {
                    yValue = 0;
                }

                double dWValue = 0;

                try
                {
                    // A stored value that does not parse becomes 0, so the single-value cases
                    // below yield "0" rather than an error.
                    dWValue = double.Parse(pWValue);
                }
                catch
                {
                    dWValue = 0;
                }

                // Horizontal properties use the width factor and vertical ones the height factor;
                // "Logo_X" stored as 100 with xValue 2 becomes "200".
                switch (xmlGetPropertyNameEnding)
                {
                    case "_X":
                    case "_W":
                    case "_HorizontalSpacing":
                        dWValue = xValue * dWValue;
                        pWValue = dWValue.ToString();
                        break;
                    case "_Y":
                    case "_H":
                    case "_V":
                    case "_EffectShadowDepth":
                    case "_VerticalSpacing":
                        dWValue = yValue * dWValue;
                        pWValue = dWValue.ToString();
                        break;
                    case "_FontSize":
                        double dFontValue = 0;
                        try
                        {
                            // Font size is the value over the editor height times the canvas
                            // height, equal to yValue times the value: 20 at resolution 540 on a
                            // 1080 canvas gives 40.
                            dFontValue = (dWValue / yResolution);
                            dWValue = yCanvasH * dFontValue;
                        }
                        catch {
                            dWValue = 0;
                        }
                        
                        pWValue = dWValue.ToString();
                        break;
                    case "_BorderThickness":
                        // Each comma-separated part is scaled by the height factor and rejoined,
                        // so "1,2" with yValue 2 becomes "2,4"; a part that does not parse throws
                        // out of Convert rather than becoming 0.
                        string[] thicknessArray = pWValue.Split(',');
                        pWValue = "";
                        foreach (var thickness in thicknessArray)
                        {
                            dWValue = double.Parse(thickness);
                            dWValue = yValue * dWValue;
                            if (pWValue == "")
                            {
                                pWValue = dWValue.ToString();
                            }
                            else {
                                pWValue = pWValue + "," + dWValue.ToString();
                            }
                        }
                        break;
                    case "_CornerRadius":
                        // Corner radii use the same per-part height scaling and rejoining as
                        // border thickness.
                        string[] cornerArray = pWValue.Split(',');
                        pWValue = "";
                        foreach (var corner in cornerArray)
                        {
                            dWValue = double.Parse(corner);
                            dWValue = yValue * dWValue;
                            if (pWValue == "")
                            {
                                pWValue = dWValue.ToString();
                            }
                            else {
                                pWValue = pWValue + "," + dWValue.ToString();
                            }

                        }
                        break;
                }

            }

            //Add theme path to FileName properties and check if FileFolder property is assigned first.
            string elementName = xmlGetPropertyName.Left(firstUnderscore);
            string checkForEmpty = "";

            switch (xmlGetPropertyNameEnding)
            {
                case "_FileFolder":
                    // themePath is joined directly to "Theme Preferences/", so it must already end
                    // with a separator for the path to be well formed.
                    pWValue = themePath + "Theme Preferences/" + themeName + "/Media/" + pWValue;
                    break;
                case "_FileName":
                    // A file name resolves only when the element's _FileFolder key is set;
                    // otherwise the result is an empty string.
                    checkForEmpty = xmlGetThemeInfo.KeyValue(elementName + "_FileFolder");
                    if (checkForEmpty != "")
                    {
                        string ext = ".png";
                        string dir = themePath + "Theme Preferences/" + themeName + "/Media/" + checkForEmpty;
                        // The fallback and the primary name both go through
                        // Functions.ReturnFileName with the same folder, platform, game and ".png"
                        // extension.
                        string fallbackFileName = Functions.ReturnFileName(dir, "", selectedPlatform, selectedGame, xmlGetThemeInfo.KeyValue(elementName + "_FallbackFileName"), ext);

                        pWValue = Functions.ReturnFileName(dir, "", selectedPlatform, selectedGame, pWValue, ext);

                        // The fallback replaces the primary only when both resolved to non-empty
                        // strings and no file exists at the primary path.
                        if (pWValue != "" && fallbackFileName != "")
                        {
                            if (!File.Exists(pWValue))
                            {
                                pWValue = fallbackFileName;
                            }
                        }
                    }
                    else
                    {
                        pWValue = "";
                    }
                    break;
                case "_OpacityMaskFileName":
                    // Opacity masks read their own _OpacityMaskFileFolder key, are joined with an
                    // explicit "/", and get no existence check.
                    checkForEmpty = xmlGetThemeInfo.KeyValue(elementName + "_OpacityMaskFileFolder");
                    if (checkForEmpty != "")
                    {
                        pWValue = themePath + "Theme Preferences/" + themeName + "/Media/" + checkForEmpty + "/" + pWValue;
                    }
                    else
                    {
                        pWValue = "";
                    }
                    break;
            }

            return pWValue;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            // The binding runs one way only, so a displayed value cannot be turned back into
            // settings.
            throw new NotSupportedException();
        }
    }
}
