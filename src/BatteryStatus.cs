/*
 * Builds a battery indicator string for a WPF multi-binding. The second bound value chooses how
 * many steps the charge is split into, and the result joins the power-state code from
 * Functions.GetBatteryStatus with a three-digit step number, or gives only the percentage. Both
 * Functions calls read the system power status again each time Convert runs, so the text changes
 * only when the binding re-evaluates. values[0] is never read.
 */
using System;
using System.Windows.Data;
using System.Globalization;

namespace COMMUNITYconverters {
   [ValueConversion(typeof(bool), typeof(string))]
   public class BatteryStatus : System.Windows.Data.IMultiValueConverter {
      //---------------------------------------------------------------------
      public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
         // A null or empty values[1] gives null rather than an empty string. values must hold at
         // least two entries, or indexing throws.
         if (string.IsNullOrEmpty(values[1]?.ToString())) return null;
         string result = "";
         // A non-null values[1] that is not a string makes this cast throw.
         string datatype = (string)values[1];
         string battery = COMMUNITYconverters.Functions.GetBatteryStatus();
         int percentage = COMMUNITYconverters.Functions.GetBatteryPercentage();
         // An empty code means there is no system battery, the charge status is unknown, or the
         // power line is neither online nor offline. In those cases the result stays "".
         if (battery != "") {
            string thepath = "";
            switch (datatype) {
               case "4":
                  // Four bands of 25 points each. For example, 60% with code "1" (on mains, not
                  // charging) gives "1003". A percentage above 100 matches no band and leaves the
                  // result as the bare code.
                  if (percentage >= 0 && percentage < 25) {
                     thepath = "001";
                  } else if (percentage >= 25 && percentage < 50) {
                     thepath = "002";
                  } else if (percentage >= 50 && percentage < 75) {
                     thepath = "003";
                  } else if (percentage >= 75 && percentage <= 100) {
                     thepath = "004";
                  }
                  break;
               case "5":
                  // Five bands of 20 points each, so 45% falls in the 40 to 59 band and gives
                  // "003".
                  if (percentage >= 0 && percentage < 20) {
                     thepath = "001";
                  } else if (percentage >= 20 && percentage < 40) {
                     thepath = "002";
                  } else if (percentage >= 40 && percentage < 60) {
                     thepath = "003";
                  } else if (percentage >= 60 && percentage < 80) {
                     thepath = "004";
                  } else if (percentage >= 80 && percentage <= 100) {
                     thepath = "005";
                  }
                  break;
               case "10":
                  // Ten bands of 10 points each. 95% gives "010", and 100 is included in the last
                  // band by the <= test.
                  if (percentage >= 0 && percentage < 10) {
                     thepath = "001";
                  } else if (percentage >= 10 && percentage < 20) {
                     thepath = "002";
                  } else if (percentage >= 20 && percentage < 30) {
                     thepath = "003";
                  } else if (percentage >= 30 && percentage < 40) {
                     thepath = "004";
                  } else if (percentage >= 40 && percentage < 50) {
                     thepath = "005";
                  } else if (percentage >= 50 && percentage < 60) {
                     thepath = "006";
                  } else if (percentage >= 60 && percentage < 70) {
                     thepath = "007";
                  } else if (percentage >= 70 && percentage < 80) {
                     thepath = "008";
                  } else if (percentage >= 80 && percentage < 90) {
                     thepath = "009";
                  } else if (percentage >= 90 && percentage <= 100) {
                     thepath = "010";
                  }
                  break;
               case "Percentage": {
                     // Clearing the code leaves only the number, so 87% gives "87%".
                     battery = "";
                     thepath = percentage + "%";
                  }
                  break;
            }
            // A datatype that no case matches leaves thepath empty, so only the power-state code
            // is returned.
            result = battery + thepath;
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
