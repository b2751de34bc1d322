/*
 * Rescales a layout number that was designed for one canvas size to the current window size, for a
 * WPF multi-binding. values[0] is "name;value;designsize" and values[1] is the current size as a
 * double. The value is multiplied by the current size over the design size and returned as text.
 * CornerRadius and BorderThickness accept comma-separated lists and scale each part, and an
 * unknown property name returns "".
 */
using System;
using System.Windows.Data;
using System.Globalization;

namespace COMMUNITYconverters {
   [ValueConversion(typeof(bool), typeof(string))]
   public class ScalePropertyValue : System.Windows.Data.IMultiValueConverter {
      //---------------------------------------------------------------------
      public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
         if (string.IsNullOrEmpty(values[0]?.ToString())
            || string.IsNullOrEmpty(values[1]?.ToString())) return "";
         // The cast and split run before any try, so a non-string values[0] throws from Convert
         // instead of returning "".
         string[] parms = ((string)values[0]).Split(';');
         string propertyname = "";
         string propertyvalue = "";
         double designcanvassizeinpixels = 0;
         double windowresizebyvalueinpixels = 0;
         try {
            propertyname = parms[0];
            propertyvalue = parms[1];
            // parms[2] is parsed with the current culture. Fewer than three parts, or a values[1]
            // that is not a boxed double, returns "".
            designcanvassizeinpixels = double.Parse(parms[2]);
            windowresizebyvalueinpixels = (double)values[1];
         } catch {
            return "";
         }
         double ratio = 0;
         double oldsize = 0;
         double result = 0;
         string returnvalue = "";
         try {
            // An unparseable value becomes 0 here instead of failing. Only the list cases below
            // parse the text again, part by part.
            oldsize = double.Parse(propertyvalue);
         } catch {
            oldsize = 0;
         }
         switch (propertyname) {
            case "X":
            case "W":
            case "HorizontalSpacing": {
                  try {
                     // For example, a current width of 960 over a design width of 1920 gives a
                     // ratio of 0.5, so X "100" becomes "50".
                     ratio = windowresizebyvalueinpixels / designcanvassizeinpixels;
                  } catch {
                     ratio = 0;
                  }
                  result = ratio * oldsize;
                  returnvalue = result.ToString();
                  break;
               }
            // Vertical names use the same formula; values[1] is whatever size the binding
            // supplies. For example, 540 over 1080 scales Y 300 to 150.
            case "Y":
            case "H":
            case "V":
            case "EffectShadowDepth":
            case "VerticalSpacing": {
                  try {
                     ratio = windowresizebyvalueinpixels / designcanvassizeinpixels;
                  } catch {
                     ratio = 0;
                  }
                  result = ratio * oldsize;
                  returnvalue = result.ToString();
                  break;
               }
            case "FontSize": {
                  try {
                     // This divides the value by the design size first and then multiplies by the
                     // current size. 24 / 1080 × 540 gives 12, the same result as the other cases
                     // in exact arithmetic.
                     double ratiotravelled = (oldsize / designcanvassizeinpixels);
                     result = windowresizebyvalueinpixels * ratiotravelled;
                  } catch {
                     result = 0;
                  }
                  returnvalue = result.ToString();
                  break;
               }
            case "Designer_TextListView_FontSize": {
                  // The text list font size is scaled in the same ratio-times-value way as the
                  // layout names.
                  try {
                     ratio = windowresizebyvalueinpixels / designcanvassizeinpixels;
                  } catch {
                     ratio = 0;
                  }
                  result = ratio * oldsize;
                  returnvalue = result.ToString();
                  break;
               }
            case "CornerRadius": {
                  try {
                     ratio = windowresizebyvalueinpixels / designcanvassizeinpixels;
                  } catch {
                     ratio = 0;
                  }
                  // Each comma-separated part is scaled on its own, so "4,8,4,8" at ratio 0.5
                  // gives "2,4,2,4". A part that is not a number throws from Convert, because this
                  // parse is not in a try.
                  string[] ps = propertyvalue.Split(',');
                  returnvalue = "";
                  foreach (string p in ps) {
                     result = double.Parse(p);
                     result = ratio * result;
                     if (returnvalue == "") {
                        returnvalue = result.ToString();
                     } else {
                        returnvalue = returnvalue + "," + result.ToString();
                     }
                  }
                  break;
               }
            case "BorderThickness": {
                  try {
                     ratio = windowresizebyvalueinpixels / designcanvassizeinpixels;
                  } catch {
                     ratio = 0;
                  }
                  // Works the same way as CornerRadius, so a single value "2" stays a single value
                  // and becomes "1" at ratio 0.5.
                  string[] ps = propertyvalue.Split(',');
                  returnvalue = "";
                  foreach (string p in ps) {
                     result = double.Parse(p);
                     result = ratio * result;
                     if (returnvalue == "") {
                        returnvalue = result.ToString();
                     } else {
                        returnvalue = returnvalue + "," + result.ToString();
                     }
                  }
                  break;
               }
         }
         return returnvalue;
      } //Convert()
        //--------------------------------------------------------------------- 
      public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture) {
         throw new NotSupportedException();
      } //ConvertBack()
        //---------------------------------------------------------------------  
   } //class
}
