/*
 * Holds stateless text helpers: regex tests for numeric or hexadecimal text, parsers that strip a
 * fixed prefix from a control name to read its number, and two converters from '#'-prefixed hex
 * colour strings to byte arrays. The class has no fields, so one instance can serve any number of
 * calls.
 */
using System;
using System.Text.RegularExpressions;


namespace lightani
{
    public class Functs
    {
        public Functs()
        {

        }

        /// <summary>
        /// True when text has no character outside 0–9 and '.', so the count and position of dots
        /// are not checked, and an empty string also passes.
        /// </summary>
        public bool isTextNumber (string text)
        {
            Regex regex = new Regex("[^0-9.]+");

            return !regex.IsMatch(text);
        }

        public bool isTextHex(string text)
        {
            // Requires one or more hex digits, in either letter case, spanning the whole string.
            Regex regex = new Regex(@"\A\b[0-9a-fA-F]+\b\Z");
            return regex.IsMatch(text);
        }

        /// <summary>
        /// Removes every "act" from name and parses the rest as a 16-bit integer, e.g. "act12"
        /// gives 12; any other leftover text makes Convert throw FormatException.
        /// </summary>
        public int getActNumber(string name)
        {
            return Convert.ToInt16(Regex.Replace(name, "act", ""));
        }
        /// <summary>
        /// Expects six hex digits after any leading '#'s. Letters are upper-cased, and any other
        /// character becomes a digit by subtracting 48, the code of '0'. Pairs of digit values form
        /// the bytes: "#FF8000" gives x = 15,15,8,0,0,0 and bytes 255,128,0.
        /// </summary>
        public byte[] hexConverterRgb(string str)
        {
            int[] x = new int[6];

            byte[] y = new byte[3];
            int count = 0;
            str = str.TrimStart('#');

            for (int i = 0; i < str.Length; i++)
            {
                if (str[i] != '#')
                {
                    switch (char.ToUpper(str[i]))
                    {
                        case 'A':
                            x[i] = 10;
                            break;

                        case 'B':
                            x[i] = 11;
                            break;

                        case 'C':
                            x[i] = 12;
                            break;

                        case 'D':
                            x[i] = 13;
                            break;

                        case 'E':
                            x[i] = 14;
                            break;

                        case 'F':
                            x[i] = 15;
                            break;

                        default:
                            x[i] = (Convert.ToInt16(str[i]) - 48);
                            break;
                    }
                }
                    
            }

            for(int i = 0; i < y.Length; i++)
            {
                y[i] = (byte)((x[count] * 16) + x[count + 1]);
                count = count + 2;
            }

            return y;
        }

        /// <summary>
        /// Reads the number from the button's Name, e.g. "led7" gives 7.
        /// </summary>
        public int getLedNumber(System.Windows.Controls.Button led)
        {
            return Convert.ToInt16(Regex.Replace(led.Name, "led", ""));
        }

        /// <summary>
        /// Same scheme with the "chBox" prefix, e.g. "chBox3" gives 3.
        /// </summary>
        public int getGroupNumber(string name)
        {
            return Convert.ToInt16(Regex.Replace(name, "chBox", ""));
        }

        /// <summary>
        /// Expects '#' at index 0 followed by eight hex digits, since the digit at index i is
        /// stored in x[i-1]; only uppercase A–F are matched as letters. "#FF8000C0" gives bytes
        /// 255,128,0,192.
        /// </summary>
        public byte[] hexConverter(string str)
        {
            //Digit values of the hex string
            int[] x = new int[8];

            byte[] y = new byte[4];
            int count = 0;

            for (int i = 0; i < str.Length; i++)
            {
                if (str[i] != '#')
                {
                    switch (str[i])
                    {
                        case 'A':
                            x[i - 1] = 10;
                            break;

                        case 'B':
                            x[i - 1] = 11;
                            break;

                        case 'C':
                            x[i - 1] = 12;
                            break;

                        case 'D':
                            x[i - 1] = 13;
                            break;

                        case 'E':
                            x[i - 1] = 14;
                            break;

                        case 'F':
                            x[i - 1] = 15;

                            break;

                        default:
                            x[i - 1] = (Convert.ToInt16(str[i]) - 48);
                            break;
                    }
                }

            }

            for (int i = 0; i < y.Length; i++)
            {
                y[i] = (byte)((x[count] * 16) + x[count + 1]);
                count = count + 2;
            }

            return y;
        }

        

    }
}
