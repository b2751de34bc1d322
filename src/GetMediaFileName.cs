using System;
using System.IO;
using System.Windows.Data;
using System.Globalization;
using System.Windows;

namespace COMMUNITYconverters {
   /// <summary>
   /// The attribute types do not match the real values: values[0] is
   /// "mode;name;fallbackname;folder", and the rest are strings.
   /// </summary>
   [ValueConversion(typeof(bool), typeof(string))]
   public class GetMediaFileName : System.Windows.Data.IMultiValueConverter {
      //---------------------------------------------------------------------
      public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
         string pm = "";
         string ift = "";
         string csr = "";
         string fp = "";
         string fi = "";
         string rp = "";
         string sp = "";
         try {
            if (string.IsNullOrEmpty(values[0].ToString())) return "";
            string[] parms = ((string)values[0]).Split(';');
            pm = parms[0];
            ift = parms[1];
            csr = parms[2];
            fp = parms[3];
            fi = (string)values[1];
            rp = (string)values[2];
            sp = (string)values[3];
         } catch {
            return "";
         }
         string filename = "";
         switch (pm) {
            case "FileName": {
                  string fe = ".png";
                  // The fallback file name is resolved first, so it can replace the main file if
                  // the main file is missing.
                  string f1 = Functions.ReturnFileName(fp, fi, rp, sp, csr, fe);
                  f1 = Functions.ConvertUriToLocal(f1);

                  filename = Functions.ReturnFileName(fp, fi, rp, sp, ift, fe);
                  filename = Functions.ConvertUriToLocal(filename);

                  // Falls back only when the main name resolved to a real path that does not
                  // exist. A main name that resolved to "" is kept.
                  if (filename != "" && f1 != "" && File.Exists(filename) == false) {
                     filename = f1;
                  }
                  break;
               }
            case "OpacityMaskFileName": {
                  // A mask name is used literally and is not checked for existence.
                  filename = fp + "/" + ift;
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
