/*
 * Formats a date-time string from values[0] using the .NET format string in values[1] and
 * invariant-culture output, for a WPF multi-binding. The special format "hhtick" gives the 12-hour
 * hour followed by a suffix that counts elapsed fifths of the hour. Any parse or format failure
 * returns "" rather than throwing.
 */
using System;
using System.Windows.Data;
using System.Globalization;

namespace COMMUNITYconverters {
   [ValueConversion(typeof(bool), typeof(string))]
   public class FormatDateTime : System.Windows.Data.IMultiValueConverter {
      //---------------------------------------------------------------------
      public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
         // If either input is null or empty, the result is "" before any parsing.
         if (string.IsNullOrEmpty(values[0]?.ToString())
            || string.IsNullOrEmpty(values[1]?.ToString())) return "";
         string result = "";
         bool hhtickdetected = false;
         try {
            // Both casts sit inside the try, so non-string values also end in the catch and return
            // "".
            string thedatetimevalue = (string)values[0];
            string format = (string)values[1];
            // "hhtick" is not a .NET format, so it is swapped for "hh" and remembered by the flag.
            if (format == "hhtick") {
               format = "hh";
               hhtickdetected = true;
            }
            // DateTime.Parse reads the input with the current culture, while the output below uses
            // the invariant culture.
            System.DateTime dt = System.DateTime.Parse(thedatetimevalue);
            result = dt.ToString(format, System.Globalization.DateTimeFormatInfo.InvariantInfo);
            if (hhtickdetected) {
               string tick = "";
               // The minutes are read back from the formatted "mm" text. Each 12-minute band adds
               // one tenth: 14:37 gives "02.3", because 37 falls in the 36 to 47 band.
               int mins = int.Parse(dt.ToString("mm", System.Globalization.DateTimeFormatInfo.InvariantInfo));
               switch (mins) {
                  case var n when n >= 0 && n < 12: {
                        tick = "";
                        break;
                     }
                  case var n when n >= 12 && n < 24: {
                        tick = ".1";
                        break;
                     }
                  case var n when n >= 24 && n < 36: {
                        tick = ".2";
                        break;
                     }
                  case var n when n >= 36 && n < 48: {
                        tick = ".3";
                        break;
                     }
                  case var n when n >= 48 && n < 60: {
                        tick = ".4";
                        break;
                     }
               }
               result = result + tick;
            }
         } catch {
            return "";
         }
         return result;
      } //Convert()
        //--------------------------------------------------------------------- 
      public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture) {
         throw new NotSupportedException();
      } //ConvertBack()
        //---------------------------------------------------------------------  
   } //class
}
