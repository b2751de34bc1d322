/*
 * Converts text into a fill value for a WPF binding. Text with no colon is returned unchanged,
 * colon-separated text builds a linear gradient with four stops, and null or empty input gives
 * "Transparent".
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;
using System.Globalization;

namespace COMMUNITYconverters {
    [ValueConversion(typeof(bool), typeof(string))]
   public class TextToBrush : System.Windows.Data.IValueConverter {
      //---------------------------------------------------------------------
      public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
         string transparent = "Transparent";
         // A null or empty value gives the text "Transparent", which WPF can convert to a brush.
         if (string.IsNullOrEmpty(value?.ToString())) return transparent;
         string[] parms = ((string)value).Split(':');
         // An upper bound of 0 means the split found no colon.
         if (parms.GetUpperBound(0) == 0) {
            // This returns the original string, not a Brush object.
            return value;
         } else if (parms.GetUpperBound(0) > 0) {
            //direction, offset, start color, offset, middle color, offset, middle color, offset, final color
            var gradientBrush = new LinearGradientBrush();
            // "H" runs the gradient left to right and "V" top to bottom. Any other letter keeps
            // the brush's default points, a diagonal from top-left to bottom-right.
            switch (parms[0]) {
               case "H": {
                     gradientBrush.StartPoint = new Point(0, 0);
                     gradientBrush.EndPoint = new Point(1, 0);
                  }
                  break;
               case "V": {
                     gradientBrush.StartPoint = new Point(0, 0);
                     gradientBrush.EndPoint = new Point(0, 1);
                  }
                  break;
            }
            // Exactly nine fields are read, as in "H:0:Red:0.33:White:0.66:White:1:Blue". Fewer
            // fields throw, and extra fields are ignored. Offsets are parsed with the current
            // culture.
            GradientStop stop1 = new GradientStop {
               Offset = double.Parse(parms[1]),
               Color = (Color)ColorConverter.ConvertFromString(parms[2])
            };
            gradientBrush.GradientStops.Add(stop1);
            GradientStop stop2 = new GradientStop {
               Offset = double.Parse(parms[3]),
               Color = (Color)ColorConverter.ConvertFromString(parms[4])
            };
            gradientBrush.GradientStops.Add(stop2);
            GradientStop stop3 = new GradientStop {
               Offset = double.Parse(parms[5]),
               Color = (Color)ColorConverter.ConvertFromString(parms[6])
            };
            gradientBrush.GradientStops.Add(stop3);
            GradientStop stop4 = new GradientStop {
               Offset = double.Parse(parms[7]),
               Color = (Color)ColorConverter.ConvertFromString(parms[8])
            };
            gradientBrush.GradientStops.Add(stop4);
            return gradientBrush;
         } else {
            return null;
         }
      }//Convert()
        //--------------------------------------------------------------------- 
      public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
         throw new NotSupportedException();
      } //ConvertBack()
        //---------------------------------------------------------------------  
   } //class TextToBrush
}
