/*
 * String helpers for the converters. Left and Right cut by length, and KeyValue reads the text
 * between "key<" and the next "/>", the form that GetProperties builds.
 */
using System;

namespace COMMUNITYconverters {
   public static class StringExtensions {
      //---------------------------------------------------------------------     
      public static string Left(this String value, int maxLength) {
         // Null or empty input is returned as is. A negative length is made positive, so Left(-3)
         // acts as Left(3), and a length longer than the string returns it whole.
         if (string.IsNullOrEmpty(value)) return value;
         maxLength = Math.Abs(maxLength);
         return (value.Length <= maxLength ? value : value.Substring(0, maxLength));
      }
      //---------------------------------------------------------------------     
      public static string Right(this string str, int length) {
         // Unlike Left, this does no checks: a null string or a length greater than the string
         // throws.
         return str.Substring(str.Length - length, length);
      }
      //---------------------------------------------------------------------     
      public static string KeyValue(this string str, string key) {
         // Returns str itself when it is null or empty, and "" when the key or the closing "/>" is
         // missing.
         if (string.IsNullOrEmpty(str)) return str;
         string result = "";
         try {
            int startindex = 0;
            // Only the first match is read. A key that ends another key's name also matches, so
            // "H" finds "CanvasH<". For example, "CanvasW<800/>CanvasH<600/>" with key "CanvasH"
            // gives "600".
            string keytofind = key + "<";
            int keystart = str.IndexOf(keytofind, startindex);
            if (keystart != -1) {
               int start = keystart + keytofind.Length;
               int end = str.IndexOf("/>", start);
               if (end != -1) {
                  int length = (end - start);
                  if (length != -1) {
                     result = str.Substring(start, length);
                  }
               }
            }
         } catch {
            result = "";
         }
         return result;
      }
      //--------------------------------------------------------------------- 
   }
}
