/*
 * xUnit tests that call the helpers in Functions and the string extensions Left, Right and
 * KeyValue with the arguments the converters pass. ReturnFileName turns a selection value into a
 * path under a media folder, and the tests check each kind of selection. Another test builds that
 * folder from KeyValue lookups on "Key<value/>" text. The ConvertUriToLocal test runs a copy of
 * the assembly placed under a temporary Themes/Dark/Plugins folder. The tests share no state.
 */
using System;
using System.IO;
using System.Reflection;
using Xunit;

namespace COMMUNITYconverters.Tests {
   /// <summary>
   /// The converters implement WPF interfaces and do not load off Windows, so these tests call the
   /// helpers the way the converters call them.
   /// </summary>
   public class HelperTests {
      //---------------------------------------------------------------------
      [Fact]
      public void ReturnFileNameResolvesEachSelection() {
         // GetMediaFileName passes its playlist input; GetPropertyValue passes "".
         Assert.Equal("/m/Arcade.png", Functions.ReturnFileName("/m", "Arcade", "Nintendo", "Mario", "Platform Or Playlist", ".png"));
         // With an empty playlist input, "Platform Or Playlist" falls back to the platform name.
         Assert.Equal("/m/Nintendo.png", Functions.ReturnFileName("/m", "", "Nintendo", "Mario", "Platform Or Playlist", ".png"));
         Assert.Equal("/m/Nintendo.png", Functions.ReturnFileName("/m", "", "Nintendo", "Mario", "Platform", ".png"));
         // "Game" nests the game file under Games and then the platform folder.
         Assert.Equal("/m/Games/Nintendo/Mario.png", Functions.ReturnFileName("/m", "", "Nintendo", "Mario", "Game", ".png"));
         // Any other selection is used as the file name as it stands, and the extension argument
         // is not added.
         Assert.Equal("/m/logo.gif", Functions.ReturnFileName("/m", "", "Nintendo", "Mario", "logo.gif", ".png"));
         Assert.Equal("", Functions.ReturnFileName("/m", "", "Nintendo", "Mario", "", ".png"));
         // "Platform" with an empty platform name gives an empty path.
         Assert.Equal("", Functions.ReturnFileName("/m", "", "", "Mario", "Platform", ".png"));
      }
      //---------------------------------------------------------------------
      [Fact]
      public void FileNamePropertyReadsItsFolderAndSelectionFromTheContextTags() {
         // The text GetProperties writes, read as GetPropertyValue reads a Logo_FileName.
         string info = "CanvasW<1280/>CanvasH<720/>ThemePath</t//>ThemeName<Dark/>FilterView<Games/>"
            + "SelectedPlatform<Nintendo/>SelectedGame<Mario/>Logo_FileFolder<Logos/>Logo_FileName<Platform/>";
         string name = "Logo_FileName";
         // IndexOf("_") is 4, so Left(4) gives "Logo", the prefix that finds Logo_FileFolder.
         string elementName = name.Left(name.IndexOf("_", 0));
         // "ThemePath</t//>" reads as "/t/", so dir is "/t/Theme Preferences/Dark/Media/Logos".
         string dir = info.KeyValue("ThemePath") + "Theme Preferences/" + info.KeyValue("ThemeName") + "/Media/" + info.KeyValue(elementName + "_FileFolder");
         string file = Functions.ReturnFileName(dir, "", info.KeyValue("SelectedPlatform"), info.KeyValue("SelectedGame"),
            info.KeyValue(name), ".png");
         Assert.Equal("/t/Theme Preferences/Dark/Media/Logos/Nintendo.png", file);
         // A missing key reads as "", and so does any key in empty text.
         Assert.Equal("", info.KeyValue("Logo_FallbackFileName"));
         Assert.Equal("", "".KeyValue("CanvasW"));
      }
      //---------------------------------------------------------------------
      [Fact]
      public void ConvertUriToLocalJoinsSiteOfOriginToTheFolderAboveThemes() {
         // A fresh GUID folder keeps runs from colliding.
         string root = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
         string plugins = Path.Combine(root, "Themes", "Dark", "Plugins");
         Directory.CreateDirectory(plugins);
         try {
            string dll = Path.Combine(plugins, "COMMUNITYconverters.dll");
            // The copy is loaded with LoadFile so its code runs from inside Themes/Dark/Plugins
            // rather than from the test output folder.
            File.Copy(typeof(Functions).Assembly.Location, dll);
            MethodInfo convert = Assembly.LoadFile(dll).GetType("COMMUNITYconverters.Functions").GetMethod("ConvertUriToLocal");
            string local = (string)convert.Invoke(null, new object[] { "pack://siteoforigin:,,,/Themes/Dark/Media/logo.png" });
            // Backslashes become slashes because the expected path is built with forward slashes.
            Assert.Equal(root.Replace("\\", "/") + "/Themes/Dark/Media/logo.png", local);
            // This plain path comes back unchanged.
            Assert.Equal("/media/logo.png", (string)convert.Invoke(null, new object[] { "/media/logo.png" }));
         } finally {
            // The delete sits in finally, so the temporary tree is removed even when an assertion
            // fails.
            Directory.Delete(root, true);
         }
      }
      //---------------------------------------------------------------------
      [Fact]
      public void LeftAndRightCutAsTheConvertersUseThem() {
         // GetProperties keeps the folder up to PLUGINS, and one character when it is absent.
         string folder = "/games/Themes/Dark/Plugins";
         // "PLUGINS" starts at index 19 in the uppercased copy, and Left(19) keeps
         // "/games/Themes/Dark/".
         Assert.Equal("/games/Themes/Dark/", folder.Left(folder.ToUpper().IndexOf("PLUGINS", 0)));
         // A count of -1, as IndexOf gives when nothing is found, keeps one character, and a count
         // past the end keeps the whole string.
         Assert.Equal("/", "/games".Left(-1));
         Assert.Equal("/games", "/games".Left(40));
         // ReturnElementXImagePath drops a trailing " @/..." from a list entry.
         string entry = "Mario @/x";
         // "/" is at index 7, so Left(6) gives "Mario ", and Trim removes the space.
         Assert.Equal("Mario", entry.Left(entry.IndexOf("/") - 1).Trim());
         // Right(12) keeps the last 12 characters, "/Themes/Dark".
         Assert.Equal("/Themes/Dark", "pack://siteoforigin:,,,/Themes/Dark".Right(12));
      }
      //---------------------------------------------------------------------
   }
}
