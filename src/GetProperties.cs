/*
 * Loads the theme preference text for the current view and puts context values in front of it, for
 * a WPF multi-binding. The theme folder comes from values[0] or, when that is empty, from the
 * assembly location. Theme.txt in that folder names a subfolder of "Theme Preferences", in which
 * files named platform_view, game_view and Default_view are tried in that order. The result is a
 * key<value/> string that StringExtensions.KeyValue can read.
 */
using System;
using System.Windows.Data;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace COMMUNITYconverters {
   [ValueConversion(typeof(bool), typeof(string))]
   public class GetProperties : System.Windows.Data.IMultiValueConverter {
      //---------------------------------------------------------------------
      public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
         // values[0] and values[4] may be empty, but the others must be present or "" is returned.
         // values needs at least six entries.
         if (string.IsNullOrEmpty(values[1]?.ToString())
            || string.IsNullOrEmpty(values[2]?.ToString())
            || string.IsNullOrEmpty(values[3]?.ToString())
            || string.IsNullOrEmpty(values[5]?.ToString())) return "";
         string thisthemelocation = "";
         double canvaswidth = 0;
         double canvasheight = 0;
         string userinputfilterview = "";
         string userinputplatform = "";
         string userinputgame = "";
         try {
            thisthemelocation = (string)values[0];
            // The canvas sizes are unboxed as double, so an int or string value throws, lands in
            // the catch and returns "".
            canvaswidth = (double)values[1];
            canvasheight = (double)values[2];
            userinputfilterview = (string)values[3];
            userinputplatform = (string)values[4];
            userinputgame = (string)values[5];
         } catch {
            return "";
         }
         if (string.IsNullOrEmpty(thisthemelocation)) {
            // With no theme name, the assembly folder is cut before "PLUGINS" in any letter case,
            // keeping the trailing separator. For example, C:\LB\Plugins\X gives C:\LB\. If
            // PLUGINS is absent the index is -1, and Left treats it as 1.
            thisthemelocation = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            int index = thisthemelocation.ToUpper().IndexOf("PLUGINS", 0);
            thisthemelocation = thisthemelocation.Left(index);
         } else {
            // The path is uppercased before it is cut. For example, an assembly in
            // C:\LB\LaunchBox\Themes\T\Plugins with theme "T" gives "C:\LB\Launchbox\Themes\T\".
            string tempstring = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location).ToUpper();
            int index = tempstring.IndexOf("LAUNCHBOX\\THEMES", 0);
            thisthemelocation = tempstring.Left(index) + @"Launchbox\Themes\" + thisthemelocation + @"\";
         }
         // If Theme.txt is missing, the subfolder name stays empty, and the files are looked up
         // directly in "Theme Preferences//".
         string thepreferencefileselection = "";
         string themefilepath = thisthemelocation + @"Theme.txt";
         if (File.Exists(themefilepath)) {
            // Theme.txt names the preference subfolder; surrounding white space is trimmed.
            thepreferencefileselection = File.ReadAllText(themefilepath).Trim();
         }
         string prefs = "";
         // For example, platform "Arcade" and view "Wheel" look for Arcade_Wheel.txt first.
         string thepreferencepath = thisthemelocation + @"Theme Preferences/" + thepreferencefileselection + "/"
             + userinputplatform + "_" + userinputfilterview + ".txt";
         if (File.Exists(thepreferencepath)) {
            prefs = File.ReadAllText(thepreferencepath);
         } else {
            thepreferencepath = thisthemelocation + @"Theme Preferences/" + thepreferencefileselection + "/"
              + userinputgame + "_" + userinputfilterview + ".txt";
            if (File.Exists(thepreferencepath)) {
               prefs = File.ReadAllText(thepreferencepath);
            } else {
               //Not found, so use default
               thepreferencepath = thisthemelocation + @"Theme Preferences/" + thepreferencefileselection + "/"
                 + "Default" + "_" + userinputfilterview + ".txt";
               if (File.Exists(thepreferencepath)) {
                  prefs = File.ReadAllText(thepreferencepath);
               } else {
                  // When none of the three files exists, the whole result is "" and no context
                  // prefix is produced.
                  return "";
               }
            }
         }
         // Context values go in front as key<value/> pairs for KeyValue to read.
         prefs = "CanvasW<" + canvaswidth.ToString() + "/>" + "CanvasH<" + canvasheight.ToString() + "/>" + "ThemePath<" + thisthemelocation + "/>"
                + "ThemeName<" + thepreferencefileselection + "/>" + "FilterView<" + userinputfilterview + "/>" + "SelectedPlatform<"
                + userinputplatform + "/>" + "SelectedGame<" + userinputgame + "/>" + "PrefsPath<" + thepreferencepath + "/>" + prefs;
         // PrefsPath records which of the three candidate files supplied the settings. The canvas
         // sizes are formatted with the current culture.
         return prefs;
      } //Convert()
        //--------------------------------------------------------------------- 
      public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture) {
         throw new NotSupportedException();
      } //ConvertBack()
        //---------------------------------------------------------------------  
   } //class
}
