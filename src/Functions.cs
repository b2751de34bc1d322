/*
 * Shared helpers for the converters. They turn a pack siteoforigin URI into a path under the local
 * themes folder, compose a media file path from the platform, playlist and game selections, and
 * read the Windows Forms power status. GetBatteryPercentage calls GetBatteryStatus itself, so each
 * reads the power status on its own, and nothing is kept between calls.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Forms;

namespace COMMUNITYconverters {
   public static class Functions {
      //---------------------------------------------------------------------     
      public static string ConvertUriToLocal(string uripath) {
         string newpath = uripath;
         int index = uripath.ToUpper().IndexOf("PACK://SITEOFORIGIN", 0);
         if (index != -1) {
            string path = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            path = path.Replace("\\", "/");
            string toupper1 = path.ToUpper();
            int index1 = toupper1.IndexOf("/THEMES/", 0);
            // If either string lacks "/Themes/", or has it at position 0, the > 0 test fails and
            // the uri is returned as it came in.
            if (index1 > 0) {
               path = path.Left(index1);
               toupper1 = uripath.ToUpper();
               index1 = toupper1.IndexOf("/THEMES/", 0);
               if (index1 > 0) {
                  int length = toupper1.Length;
                  string right = uripath.Right(length - index1);
                  newpath = path + right;
               }
            }
         }
         return newpath;
      }
      //---------------------------------------------------------------------     
      public static string ReturnFileName(string filepath, string platformorplaylist,
         string selectedplatform, string selectedgame, string selectedfilename, string fileextension) {
         string filename = "";
         if (selectedfilename != null) {
            // The selected name chooses the naming rule. "Platform Or Playlist" prefers the
            // playlist over the platform. "Platform" uses the platform. "Game" builds
            // filepath/Games/platform/game. Any other non-empty text is used as a literal file
            // name with no extension added.
            switch (selectedfilename) {
               case "Platform Or Playlist": {
                     // For example, filepath "Images", an empty playlist, platform "Arcade" and
                     // ".png" give "Images/Arcade.png". If both names are empty, the result is "".
                     if (platformorplaylist != "") {
                        filename = filepath + "/" + platformorplaylist + fileextension;
                     } else if (selectedplatform != "") {
                        filename = filepath + "/" + selectedplatform + fileextension;
                     } else {
                        filename = "";
                     }
                  }
                  break;
               case "Platform": {
                     if (selectedplatform != "") {
                        filename = filepath + "/" + selectedplatform + fileextension;
                     } else {
                        filename = "";
                     }
                  }
                  break;
               case "Game": {
                     // Only the game name is checked here; the platform is inserted as a folder
                     // whatever its value.
                     if (selectedgame != "") {
                        filename = filepath + "/Games/" + selectedplatform + "/" + selectedgame + fileextension;
                     } else {
                        filename = "";
                     }
                  }
                  break;
               default: {
                     if (selectedfilename != "") {
                        filename = filepath + "/" + selectedfilename;
                     } else {
                        filename = "";
                     }
                  }
                  break;
            }
         } else {
            if (selectedfilename != "") {
               filename = filepath + "/" + selectedfilename;
            } else {
               filename = "";
            }
         }
         return filename;
      }
      //---------------------------------------------------------------------     
      public static string GetBatteryStatus() {
         // Returns "0" when running on battery, "1" on mains and not charging, and "2" on mains
         // while charging. It returns "" when there is no battery, the charge status is unknown,
         // or the power line status is unknown.
         string battery = "";
         var powerStatus = SystemInformation.PowerStatus;
         if (powerStatus.BatteryChargeStatus != BatteryChargeStatus.NoSystemBattery &&
            powerStatus.BatteryChargeStatus != BatteryChargeStatus.Unknown) {
            switch (powerStatus.PowerLineStatus) {
               case System.Windows.Forms.PowerLineStatus.Offline: {
                     battery = "0";
                     break;
                  }
               case System.Windows.Forms.PowerLineStatus.Online: {
                     if (powerStatus.BatteryChargeStatus.HasFlag(BatteryChargeStatus.Charging)) {
                        battery = "2";
                     } else {
                        battery = "1";
                     }
                     break;
                  }
            }
         }
         return battery;
      } //GetBatteryStatus()
      //---------------------------------------------------------------------     
      public static int GetBatteryPercentage() {
         int percentage = 0;
         // The percentage is read only when a battery state is known. Otherwise the method returns
         // 0.
         if (Functions.GetBatteryStatus() != "") {
            var powPercentage = System.Windows.Forms.SystemInformation.PowerStatus.BatteryLifePercent;
            // BatteryLifePercent is a fraction, and the cast truncates rather than rounds, so
            // 0.875 becomes 87.
            percentage = (int)(powPercentage * 100d);
         }
         return percentage;
      } //GetBatteryPercentage()
         //--------------------------------------------------------------------- 
   } //Functions
}
