/*
 * Resolves an image file path for a WPF multi-binding. values[0] packs the mode, the chosen file
 * name, a fallback file name and a folder as a semicolon-separated list, and values[1] to
 * values[3] supply the playlist, platform and game. In "FileName" mode both names go through
 * Functions.ReturnFileName and then ConvertUriToLocal, and the fallback replaces the chosen path
 * when that file is not on disk. "OpacityMaskFileName" mode only joins the folder and name.
 */
using System;
using System.IO;
using System.Windows.Data;
using System.Globalization;
using System.Windows;

namespace COMMUNITYconverters {
   [ValueConversion(typeof(bool), typeof(string))]
   public class GetMediaFileName : System.Windows.Data.IMultiValueConverter {
      //---------------------------------------------------------------------
      public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
         string mode = "";
         string selectedfilename = "";
         string fallbackfilename = "";
         string filepath = "";
         string platformorplaylist = "";
         string selectedplatform = "";
         string selectedgame = "";
         try {
            // A null values[0], fewer than four parts, fewer than four values, or non-string
            // entries all throw inside the try and return "".
            if (string.IsNullOrEmpty(values[0].ToString())) return "";
            string[] parms = ((string)values[0]).Split(';');
            mode = parms[0];
            selectedfilename = parms[1];
            fallbackfilename = parms[2];
            filepath = parms[3];
            platformorplaylist = (string)values[1];
            selectedplatform = (string)values[2];
            selectedgame = (string)values[3];
         } catch {
            return "";
         }
         string filename = "";
         // A mode other than these two returns "".
         switch (mode) {
            case "FileName": {
                  string fileextension = ".png";
                  string fallbackpath = Functions.ReturnFileName(filepath, platformorplaylist, selectedplatform, selectedgame, fallbackfilename, fileextension);
                  fallbackpath = Functions.ConvertUriToLocal(fallbackpath);

                  filename = Functions.ReturnFileName(filepath, platformorplaylist, selectedplatform, selectedgame, selectedfilename, fileextension);
                  filename = Functions.ConvertUriToLocal(filename);

                  // The fallback is used only when both paths are non-empty and the chosen file is
                  // missing. The fallback is returned even if it does not exist either.
                  if (filename != "" && fallbackpath != "" && File.Exists(filename) == false) {
                     filename = fallbackpath;
                  }
                  break;
               }
            case "OpacityMaskFileName": {
                  filename = filepath + "/" + selectedfilename;
                  filename = Functions.ConvertUriToLocal(filename);
                  break;
               }
         } //switch
         return filename;
      } //Convert()
        //--------------------------------------------------------------------- 
      public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture) {
         throw new NotSupportedException();
      } //ConvertBack()
        //---------------------------------------------------------------------  
   } //class
}
