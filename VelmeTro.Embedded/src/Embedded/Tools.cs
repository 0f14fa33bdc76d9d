/*
 * Static helpers that test for signed integer strings and split delimited text into non-empty
 * tokens; SplitInt chains Split with ToIntArray to get ints.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace VelmeTro.Embedded
{
  class Tools
  {
    static public bool IsNumber(string s)
      {
      // Allows one optional leading minus and at least one digit, so "-12" matches but "+5", "1.0"
      // and "" do not.
      Regex r = new Regex(@"^[\-]?[0-9]+$");
      return r.IsMatch(s);
  
      }

    public static string[] Split(string s, string delims)
      {
      if (s == null)
        {
        return new string[0] ;
        }
      string[] tokens;
      
      // Drops a trailing carriage return so it does not stick to the last token.
      s = s.TrimEnd('\r');

      char [] d = delims.ToCharArray();
      List<string> result;
      result = new List<string>(s.Split( d)) ;
      
      // i advances only when a token is kept, because RemoveAt shifts the next token into slot i;
      // "a,,b" with "," yields ["a","b"].
      for (int i = 0; i < result.Count; )
        {
        result[i] = result[i].Trim(d);
        if (result[i].Length < 1)
          {
          result.RemoveAt(i);
          }
        else
          {
          i++;
          }
        }
      tokens = result.ToArray();
      return tokens;  
      }

    public static int[] SplitInt(String s, String delims, bool ignoreExceptions, int errorDefault)
      {
      string[] tokens = Split(s, delims); ;
      return ToIntArray(tokens, ignoreExceptions, errorDefault);
      }

     private static int[] ToIntArray(string[] tokens, bool ignoreExceptions, int errorDefault)
       {
       int[] intArray = new int[tokens.Length];
       for (int i = 0; i < tokens.Length; i++)
         {
         try
           {
           intArray[i] = int.Parse(tokens[i]);
           }
         catch (FormatException) 
           {
           // With ignoreExceptions, a bad or out-of-range token becomes errorDefault; otherwise
           // the exception propagates.
           if (ignoreExceptions)
             {
             intArray[i] = errorDefault;
             }
           else 
             {
             throw;
             }
           }
         catch (OverflowException) 
           {
           if (ignoreExceptions)
             {
             intArray[i] = errorDefault;
             }
           else 
             {
             throw;
             }
           }
           
         }
       return intArray;
       }
    }
}
