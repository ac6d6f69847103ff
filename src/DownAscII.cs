/*
 * Converts strings to and from percent-encoded form. Characters above 127 become three-byte UTF-8
 * escapes in the "%Ex%yy%zz" shape, and ASCII characters become single "%XX" escapes. The module
 * also declares shared download and HTTP state as public static fields, which neither method reads
 * or writes.
 */
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System;

namespace WindowsApplication1
{
    [StandardModule]
    internal sealed class MainModule
    {
        public struct DownFileStatus
        {
            public string DownAddress;
            public string DownFileName;
            public string DownFileTAG;
            public int DownStatusFlag;
        }
        public struct DownHttpStatus
        {
            public string Path;
            public string Header;
            public int Page;
            public int HeaderNum;
        }
        public static int DownFileST;
        public static int DownFileED;
        public static int DownFileNum1;
        public static int DownFileNum2;
        public static int DHFNum1;
        public static int DHFNum2;
        public static int DHFTOut;
        public static string FileToPath;
        /// <summary>
        /// Holds 36 by 101 entries, indexed 0 to 35 in the first dimension and 0 to 100 in the
        /// second.
        /// </summary>
        public static DownFileStatus[,] DownFile = new DownFileStatus[36, 101];
        public static DownHttpStatus DownHttp;
        public static int[] DownNum = new int[36];
        public static int[] DFG = new int[36];
        public static string[] HttpHeader = new string[36];
        public static int MainStatus;

        /// <summary>
        /// Rewrites Decode in place, using InStr to find the next "%" from position i. loopTo is
        /// fixed from the input's length, so after escapes shrink the string the loop keeps running
        /// to the original length and simply finds no further "%". A "%" followed by C, D, or any
        /// other unmatched character is left unchanged.
        /// </summary>
        public static string Url_Decode(string UrlString)
        {
            string tmpStr;
            int tmpInt;
            double tmpByte;
            double tmpHex;
            string Decode = UrlString;
            int i;
            int loopTo = Strings.Len(Decode);
            for (i = 1; i <= loopTo; i++)
            {
                tmpInt = Strings.InStr(i, Decode, "%", CompareMethod.Binary);
                if (tmpInt != 0)
                {
                    tmpStr = Strings.Mid(Decode, tmpInt + 1, 1);
                    switch (Strings.UCase(tmpStr))
                    {
                        // Handles a single-byte escape. For example, "%41" gives Val("&H41") = 65,
                        // which becomes "A". Setting i to tmpInt makes the next search begin just
                        // after the inserted character, so a decoded "%" is not scanned again.
                        case var digit when string.CompareOrdinal(digit, "0") >= 0 && string.CompareOrdinal(digit, "7") <= 0:
                            {
                                tmpByte = Conversion.Val("&H" + Strings.Mid(Decode, tmpInt + 1, 2));
                                Decode = Strings.Left(Decode, tmpInt - 1) + Conversions.ToString(Strings.ChrW((int)Math.Round(tmpByte))) + Strings.Mid(Decode, tmpInt + 3, Strings.Len(Decode));
                                i = tmpInt;
                                break;
                            }

                        case "C":
                        case "D":
                            {
                                tmpByte = 0.0d;
                                break;
                            }

                        // Matches only when "%" also sits three and six characters later, so that
                        // a whole nine-character group "%Ex%yy%zz" is present.
                        case "E" when Strings.Mid(Decode, tmpInt + 3, 1) == "%" && Strings.Mid(Decode, tmpInt + 6, 1) == "%":
                            {
                                tmpHex = Conversion.Val("&H" + Strings.Mid(Decode, tmpInt + 1, 2) + Strings.Mid(Decode, tmpInt + 4, 2) + Strings.Mid(Decode, tmpInt + 7, 2));
                                // Takes four bits from the lead byte and six bits from each
                                // continuation byte. For "%E4%B8%AD", tmpHex is 0xE4B8AD, and
                                // 0x40000/16 + 0x3800/4 + 0x2D gives 0x4000 + 0xE00 + 0x2D =
                                // 0x4E2D.
                                tmpByte = ((long)Math.Round(tmpHex) & 0xF0000L) / 16.0d + ((long)Math.Round(tmpHex) & 0x3F00L) / 4.0d + ((long)Math.Round(tmpHex) & 0x3FL);
                                Decode = Strings.Left(Decode, tmpInt - 1) + Conversions.ToString(Strings.ChrW((int)Math.Round(tmpByte))) + Strings.Mid(Decode, tmpInt + 9, Strings.Len(Decode));
                                i = tmpInt;
                                break;
                            }

                        default:
                            {
                                tmpByte = 0.0d;
                                break;
                            }
                    }
                }
            }

            return Decode;
        }

        /// <summary>
        /// Escapes every character, letters and digits included. For example, "A" becomes "%41",
        /// and code 10 becomes "%0A" because Right("0" + "A", 2) pads the hex to two digits.
        /// </summary>
        public static string Url_Encode(string UrlString)
        {
            string tmpSwap;
            string tmpStr = "";
            double tmpByte;
            double hexHZ1;
            int i;
            int loopTo = Strings.Len(UrlString);
            for (i = 1; i <= loopTo; i++)
            {
                tmpByte = Strings.AscW(Strings.Mid(UrlString, i, 1));
                switch (tmpByte)
                {
                    case var code when code >= 0 && code <= 127:
                        {
                            tmpStr = tmpStr + "%" + Strings.Right("0" + Strings.Trim(Conversion.Hex(tmpByte)), 2);
                            break;
                        }

                    case var code when code > 127:
                        {
                            // Spreads the code's bits into three UTF-8 bytes and adds the marker
                            // bits. For 0x4E2D: 0x4000*16 + 0xE00*4 + 0x2D = 0x4382D, and adding
                            // 0xE08080 gives 0xE4B8AD.
                            hexHZ1 = ((long)Math.Round(tmpByte) & 0xF000L) * 16L + ((long)Math.Round(tmpByte) & 0xFC0L) * 4L + ((long)Math.Round(tmpByte) & 0x3FL) + 0xE08080L;
                            tmpSwap = Strings.Right("000000" + Strings.Trim(Conversion.Hex(hexHZ1)), 6);
                            // Splits the six hex digits into three two-digit escapes, so 0xE4B8AD
                            // becomes "%E4%B8%AD".
                            tmpStr = tmpStr + "%" + Strings.Mid(tmpSwap, 1, 2) + "%" + Strings.Mid(tmpSwap, 3, 2) + "%" + Strings.Mid(tmpSwap, 5, 2);
                            break;
                        }
                    default:
                        {
                            break;
                        }
                }
            }

            return tmpStr;
        }
    }
}
