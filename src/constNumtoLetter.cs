/*
 * Converts a non-negative int into English words using Indian place labels (hundred, thousand,
 * lacs, crore), and collapses whitespace runs in text. ConvertMyword1 reverses the decimal digits
 * so each index equals its power of ten. It then walks from the most significant position down,
 * taking words from three lookup helpers for units, tens and eleven to nineteen. A local flag
 * records that a pair was already spoken as a teen or "Ten", so the following odd position adds
 * only its label. ConvertMyword repeats the same walk and appends an "Only /-" suffix. Results
 * keep a trailing space and can hold doubled spaces where a helper returns an empty string.
 */
using System;
using System.Net.NetworkInformation;
using System.Windows.Forms;
using Newtonsoft.Json;
using System.Data.SQLite;
using System.Text;
using System.Web;
using iTextSharp.text.pdf;
using System.IO.Ports;
using System.Security.Cryptography;
using iTextSharp.text;
using Microsoft.Win32;


namespace TalreFen
{
    /// <summary>
    /// Plain data holder: every property, including the quantity and price ones, is a string, so
    /// any parsing or formatting happens in the code that fills or reads it.
    /// </summary>
    public class BulkReport
    {
        public string id { get; set; }
        public string firstname { get; set; }
        public string lastname { get; set; }
        public string QTYReport { get; set; }
        public string BillingPriceReport { get; set; }
        public string error { get; set; }
    }
    /// <summary>
    /// Holds no state; each method works only from its argument, so calls can be made in any order.
    /// </summary>
    class constNumtoLetter
    {

        /// <summary>
        /// Keeps only the first character of each whitespace run, so "a \t b" becomes "a b" with
        /// the first space kept and the tab dropped. Single whitespace characters pass through
        /// unchanged, and leading or trailing runs shrink to one character instead of being
        /// removed. A null value throws NullReferenceException at value.Length.
        /// </summary>
        public static string ReduceWhitespace(string value)
        {
            var newString = new StringBuilder();
            bool previousIsWhitespace = false;

            for (int i = 0; i < value.Length; i++)
            {
                if (Char.IsWhiteSpace(value[i]))
                {
                    if (previousIsWhitespace)
                    {
                        // Skipped characters leave the flag set, so a run collapses whatever its
                        // length or mix of whitespace kinds.
                        continue;
                    }

                    previousIsWhitespace = true;
                }
                else
                {
                    previousIsWhitespace = false;
                }
                newString.Append(value[i]);
            }

            return newString.ToString();
        }


        /// <summary>
        /// Expects a non-negative value: for a negative number the '-' sign lands in the digit
        /// array and int.Parse throws FormatException. Worked example 345: the reversed digits are
        /// 5,4,3. At i=2 the hundreds branch adds "three hundred ", then at i=1 the tens branch
        /// adds "fourty five " and stops, giving "three hundred fourty five ".
        /// </summary>
        public static string ConvertMyword1(int number)
        {
            int flag = 0;
            int flag1 = 0;
            string words = string.Empty;
            // Indexed by the power of ten a digit stands for. Only indices 2, 3, 5, 7 and 9 are
            // read directly, while the even tens positions 4, 6 and 8 read the entry below them
            // (thousand, lacs, crore).
            String[] str = { "ones", "ten", "hundred", "thousand", "ten thousand", "lacs", "tenlacs", "crore", "tencrore", "Billon" };
            char[] datavalue = number.ToString().ToCharArray();
            // After reversing, datavalue[i] is the digit worth 10^i; for example 25000 gives
            // 0,0,0,5,2, so datavalue[4] is the ten-thousands digit.
            Array.Reverse(datavalue);
            // Single digits skip the walk; 0 maps to an empty string because getNumberString has
            // no case for it.
            if (datavalue.Length >= 2)
            {
                for (int i = datavalue.Length - 1; i >= 0; i--)
                {
                    // Even positions 4, 6 and 8 are the tens digits of the thousand, lac and crore
                    // pairs, so they are read together with the digit at i - 1.
                    if ((((i % 2) == 0) && i > 2))
                    {
                        if (int.Parse(datavalue[i].ToString()) > 1)
                        {
                            if (int.Parse(datavalue[i - 1].ToString()) == 0)
                            {
                                // A zero lower digit adds nothing on the next iteration, so the
                                // group label must be added here: 20000 gives "twenty thousand ".
                                words += getNumberStringty(int.Parse(datavalue[i].ToString())) + " " + str[i - 1] + " ";
                            }
                            else
                            {
                                // The label is left to the next odd position, which adds the unit
                                // word and the label, so 25000 becomes "twenty " then "five
                                // thousand ".
                                words += getNumberStringty(int.Parse(datavalue[i].ToString())) + " ";
                            }

                        }

                        else if (int.Parse(datavalue[i].ToString()) == 1)
                        {
                            if (int.Parse(datavalue[i - 1].ToString()) == 0)
                            {
                                words += "Ten ";
                            }
                            else
                            {
                                words += getNumberStringteen(int.Parse(datavalue[i - 1].ToString())) + " ";
                            }
                            // Marks the pair as already spoken, so the next odd position appends
                            // only its label; 15000 yields "fifteen " then " thousand ". A zero
                            // tens digit at an even position appends nothing and leaves flag
                            // unchanged.
                            flag = 1;
                        }

                    }
                    else
                    {
                        // Every branch here ends the loop, and position 1 is always reached before
                        // 0, so the units digit is read only as datavalue[0] or datavalue[i - 1].
                        if ((i == 1) || (i == 0))
                        {
                            if (int.Parse(datavalue[i].ToString()) > 1)
                            {

                                // Uses datavalue[0] as the units digit; when it is 0,
                                // getNumberString returns an empty string, so 40 gives "fourty  "
                                // with two spaces.
                                words += getNumberStringty(int.Parse(datavalue[i].ToString())) + " " + getNumberString(int.Parse(datavalue[0].ToString())) + " ";
                                break;
                            }
                            else if (int.Parse(datavalue[i].ToString()) == 1)
                            {
                                // A tens digit of 1 yields "Ten " for 10, or a teen word taken
                                // from the units digit for 11 to 19.
                                if (int.Parse(datavalue[i - 1].ToString()) == 0)
                                {
                                    words += "Ten ";
                                    break;
                                }
                                else
                                {
                                    words += getNumberStringteen(int.Parse(datavalue[i - 1].ToString())) + " ";
                                    break;
                                }
                            }
                            else
                            {
                                // Tens digit 0: only a nonzero units digit adds a word, so 305
                                // ends with "five " and 300 adds nothing here.
                                if (int.Parse(datavalue[i - 1].ToString()) == 0)
                                {
                                    break;
                                }
                                else
                                {
                                    words += getNumberString(int.Parse(datavalue[i - 1].ToString())) + " ";
                                    break;
                                }
                            }

                        }
                        else
                        {
                            // Reached for position 2 (hundreds) and the odd positions 3, 5, 7 and
                            // 9, each of which is spoken as a single digit followed by its label.
                            if (flag == 0)
                            {
                                // Looks at the current digit and every digit below it; if all are
                                // zero, the rest adds no words and the loop stops early. For
                                // example, 3000 adds "three thousand " at i=3 and stops at i=2.
                                for (int j = i; j >= 0; j--)
                                {

                                    if (int.Parse(datavalue[j].ToString()) != 0)
                                        flag1 = 1;

                                }
                                if (flag1 == 1)
                                {
                                    // A zero digit here adds nothing, because any label it needs
                                    // was already added by the even position above, as in 20500
                                    // giving "twenty thousand " before "five hundred ".
                                    if (int.Parse(datavalue[i].ToString()) != 0)
                                    {
                                        words += getNumberString(int.Parse(datavalue[i].ToString())) + " " + str[i] + " ";
                                        flag1 = 0;
                                    }
                                }
                                else if (flag1 == 0)
                                {
                                    flag1 = 0;
                                    break;
                                }
                            }
                            else
                            {
                                // The teen already carries the value, so only the label follows,
                                // and the flag is cleared for the next pair; the leading space
                                // doubles the one left by the teen.
                                words += " " + str[i] + " ";
                                flag = 0;
                            }

                        }
                    }
                }
            }
            else
            {
                words = getNumberString(int.Parse(datavalue[0].ToString()));
            }

            return words;
        }

        /// <summary>
        /// Follows ConvertMyword1 step for step, then appends the fixed suffix "Only /-". Because
        /// the walk leaves a trailing space, 345 becomes "three hundred fourty five Only /-", and 0
        /// becomes just "Only /-".
        /// </summary>
        public static string ConvertMyword(int number)
  {
      int flag = 0;
      int flag1 = 0;
      string words = string.Empty;
      String[] str = { "ones", "ten", "hundred", "thousand", "ten thousand", "lacs", "tenlacs", "crore", "tencrore", "Billon" };
      char[] datavalue = number.ToString().ToCharArray();
      Array.Reverse(datavalue);
      if (datavalue.Length >= 2)
      {
          for (int i = datavalue.Length - 1; i >= 0; i--)
          {
              if ((((i % 2) == 0) && i > 2))
              {
                  if (int.Parse(datavalue[i].ToString()) > 1)
                  {
                      if (int.Parse(datavalue[i - 1].ToString()) == 0)
                      {
                          words += getNumberStringty(int.Parse(datavalue[i].ToString())) + " " + str[i - 1] + " ";
                      }
                      else
                      {
                          words += getNumberStringty(int.Parse(datavalue[i].ToString())) + " ";
                      }
                      
                  }
                  
                  else if (int.Parse(datavalue[i].ToString()) == 1)
                  {
                      if (int.Parse(datavalue[i - 1].ToString()) == 0)
                      {
                          words += "Ten ";
                      }
                      else
                      {
                          words += getNumberStringteen(int.Parse(datavalue[i - 1].ToString())) + " ";
                      }
                      flag = 1;
                  }
                  
              }
              else
              {
                  if ((i == 1) || (i == 0))
                  {
                      if (int.Parse(datavalue[i].ToString()) > 1)
                      {
                          
                        words += getNumberStringty(int.Parse(datavalue[i].ToString())) + " "  + getNumberString(int.Parse(datavalue[0].ToString())) + " ";
                        break;
                      }
                      else if (int.Parse(datavalue[i].ToString()) == 1)
                      {
                          if (int.Parse(datavalue[i - 1].ToString()) == 0)
                          {
                              words += "Ten ";
                              break;
                          }
                          else
                          {
                              words += getNumberStringteen(int.Parse(datavalue[i - 1].ToString())) + " ";
                              break;
                          }
                      }
                      else
                      {
                          if (int.Parse(datavalue[i - 1].ToString()) == 0)
                          {
                              break;
                          }
                          else
                          {
                              words += getNumberString(int.Parse(datavalue[i - 1].ToString())) + " ";
                              break;
                          }
                      }
                    
                  }
                  else
                  {
                      if(flag==0)
                      {
                      for (int j = i; j >= 0; j--)
                      {

                          if (int.Parse(datavalue[j].ToString()) != 0)
                              flag1 = 1;

                      }
                      if (flag1 == 1)
                      {
                          if (int.Parse(datavalue[i].ToString()) != 0)
                          {
                              words += getNumberString(int.Parse(datavalue[i].ToString())) + " " + str[i] + " ";
                              flag1 = 0;
                          }
                      }
                      else if (flag1 == 0)
                      {
                          flag1 = 0;
                          break;
                      }
                      }
                      else
                      {
                          words += " " + str[i] + " ";
                          flag = 0;
                      }

                  }
              }
          }
      }
      else
      {
          words= getNumberString(int.Parse(datavalue[0].ToString()));
      }
     
      return (words+"Only /-");
  }

        /// <summary>
        /// Maps 1 to 9 to a word; any other value, including 0, falls through the switch and
        /// returns an empty string, which callers append without checking.
        /// </summary>
        private static string getNumberString(int num)
        {
            string number = string.Empty;
            switch (num)
            {
                case 1: number = "one";
                    break;
                case 2: number = "two";
                    break;
                case 3: number = "three";
                    break;
                case 4: number = "four";
                    break;
                case 5: number = "five";
                    break;
                case 6: number = "six";
                    break;
                case 7: number = "seven";
                    break;
                case 8: number = "eight";
                    break;
                case 9: number = "nine";
                    break;
            }

            return number;
        }

        /// <summary>
        /// Maps a tens digit from 2 to 9 to its word. 0 and 1 return empty, since callers send a
        /// tens digit of 1 to "Ten" or getNumberStringteen instead.
        /// </summary>
        private static string getNumberStringty(int num)
        {
            string number = string.Empty;
            switch (num)
            {
                case 2: number = "twenty";
                    break;
                case 3: number = "thirty";
                    break;
                case 4: number = "fourty";
                    break;
                case 5: number = "fifty";
                    break;
                case 6: number = "sixty";
                    break;
                case 7: number = "seventy";
                    break;
                case 8: number = "eighty";
                    break;
                case 9: number = "ninty";
                    break;
            }

            return number;
        }

        /// <summary>
        /// Takes the units digit of a number from 11 to 19 and returns its word, so 3 gives
        /// "thirteen". 10 is never requested here because callers write "Ten" themselves, and 0
        /// returns empty.
        /// </summary>
        private static string getNumberStringteen(int num)
        {
            string number = string.Empty;
            switch (num)
            {
                case 1: number = "eleven";
                    break;
                case 2: number = "tewlve";
                    break;
                case 3: number = "thirteen";
                    break;
                case 4: number = "fourteen";
                    break;
                case 5: number = "fifteen";
                    break;
                case 6: number = "sixteen";
                    break;
                case 7: number = "seventeen";
                    break;
                case 8: number = "eighteen";
                    break;
                case 9: number = "ninteen";
                    break;
            }

            return number;
        }
    }
}
