/*
 * Picks one entry from a delimited list of image names and turns it into a local PNG path, with a
 * default image as fallback, for a WPF multi-binding. values[1] holds the delimiter characters,
 * values[2] and values[3] the expected count and the wanted index as text, values[4] the image
 * folder and values[5] the default file name. The chosen name becomes folder/name.png and goes
 * through Functions.ConvertUriToLocal. It is replaced by folder/default when that file does not
 * exist and a default is given.
 */
using System;
using System.Windows.Data;
using System.Globalization;
using System.IO;

namespace COMMUNITYconverters {
   [ValueConversion(typeof(bool), typeof(string))]
   public class ReturnElementXImagePath : System.Windows.Data.IMultiValueConverter {
      //---------------------------------------------------------------------
      public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
         // A missing delimiter, count, index or folder gives null, unlike the "" returned in the
         // cases below.
         if (string.IsNullOrEmpty(values[1]?.ToString()) || string.IsNullOrEmpty(values[2]?.ToString())
            || string.IsNullOrEmpty(values[3]?.ToString()) || string.IsNullOrEmpty(values[4]?.ToString())) return null;
         string path = "";
         string sourcepath = (string)values[0];
         string delimiterstring = (string)values[1];
         string arraycount = (string)values[2];
         string arrayindex = (string)values[3];
         string path1 = (string)values[4];
         string path2 = (string)values[5];
         // These parses are outside any try, so non-numeric count or index text throws from
         // Convert.
         int ac = int.Parse(arraycount);
         int index = int.Parse(arrayindex);
         // Each character splits on its own, so ",|" splits on both commas and bars.
         char[] delimiters = delimiterstring.ToCharArray();

         string defaultpath = path1 + "/" + path2;
         //verify the index is within the expected range if it isn't return ""
         //we don't want to cancel Trigger logic in those cases where images are swapped
         //in and out of an iterating container
         if (index > (ac - 1)) {
            return "";
         }

         if (string.IsNullOrEmpty(sourcepath)) {
            if (!string.IsNullOrEmpty(path2)) {
               return defaultpath;
            } else {
               return "";
            }
         }

         // For example, sourcepath "Mario, Zelda / x" with delimiter "," and index 1 gives "Zelda
         // / x". The slash is at position 6, so Left(5) and a trim keep "Zelda".
         string[] ds = sourcepath.Split(delimiters);
         int lowerbounds = ds.GetLowerBound(0);
         int upperbounds = ds.GetUpperBound(0);
         // A negative index, or one beyond the split entries, leaves path empty, and the default
         // is used below.
         if (index >= lowerbounds && index <= upperbounds) {
            path = ds[index].Trim();
            //remove any trailing characters such as / @
            int temp = path.IndexOf("/");
            if (temp != -1) {
               path = path.Left(temp - 1).Trim();
            }
         }
         if (string.IsNullOrEmpty(path)) {
            if (!string.IsNullOrEmpty(path2)) {
               path = defaultpath;
            }
         } else {
            path = path1 + "/" + path + ".png";
         }
         // Any exception from the conversion or the file check returns "".
         try {
            path = COMMUNITYconverters.Functions.ConvertUriToLocal(path);
            if (System.IO.File.Exists(path) == false) {
               if (!string.IsNullOrEmpty(path2)) {
                  // A default chosen here is not passed through ConvertUriToLocal.
                  path = defaultpath;
               }
            }
         } catch {
            path = "";
         }
         return path;
      } //Convert()
        //--------------------------------------------------------------------- 
      public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture) {
         throw new NotSupportedException();
      } //ConvertBack()
        //---------------------------------------------------------------------  
   } //class
}
