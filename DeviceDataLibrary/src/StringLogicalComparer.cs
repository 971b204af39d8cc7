/*
 * Orders strings naturally. Digit runs compare by numeric value, letters compare
 * case-insensitively, and other characters compare by char code, with digits sorting before any
 * non-digit at the same place. Compare walks both strings with separate indexes. At a pair of
 * digit runs it calls CompareNum, which uses ScanNumEnd to find each run's end and leading zeros,
 * then leaves each index on its run's last digit so Compare's shared increment steps past both
 * runs.
 */
using System;

namespace DeviceDataLibrary
{
    public class StringLogicalComparer
    {
        /// <summary>
        /// Returns negative, zero or positive like a Comparison&lt;string&gt;; null sorts before
        /// everything, then empty. Example: "file9" sorts before "file10", because once leading
        /// zeros are dropped the runs 9 and 10 differ in length.
        /// </summary>
        public static  int Compare(string s1, string s2)
        {
            //get rid of special cases
            if ((s1 == null) && (s2 == null)) return 0;
            else if (s1 == null) return -1;
            else if (s2 == null) return 1;

            if (s1.Equals(string.Empty) && s2.Equals(string.Empty)) return 0;
            else if (s1.Equals(string.Empty)) return -1;
            else if (s2.Equals(string.Empty)) return 1;

            //special case
            bool s1LetterOrDigit = System.Char.IsLetterOrDigit(s1, 0);
            bool s2LetterOrDigit = System.Char.IsLetterOrDigit(s2, 0);
            // Only the first characters get this test. So "a1" sorts after "#1", even though
            // inside the loop digits sort before other characters.
            if (s1LetterOrDigit && !s2LetterOrDigit) return 1;
            if (!s1LetterOrDigit && s2LetterOrDigit) return -1;

            // The indexes are kept separate because digit runs of different length, such as "007"
            // against "7", leave the two strings out of step.
            int i1 = 0, i2 = 0;                 // Current index
            int r;                              // Temp result
            while (true)
            {
                bool c1 = System.Char.IsDigit(s1, i1);
                bool c2 = System.Char.IsDigit(s2, i2);
                if (!c1 && !c2)
                {
                    bool letter1 = System.Char.IsLetter(s1, i1);
                    bool letter2 = System.Char.IsLetter(s2, i2);
                    if ((letter1 && letter2) || (!letter1 && !letter2))
                    {
                        if (letter1 && letter2)
                        {
                            r = System.Char.ToLower(s1[i1]).CompareTo(System.Char.ToLower(s2[i2]));
                        }
                        else
                        {
                            r = s1[i1].CompareTo(s2[i2]);
                        }
                        if (r != 0) return r;
                    }
                    else if (!letter1 && letter2) return -1;
                    else if (letter1 && !letter2) return 1;
                }
                else if (c1 && c2)
                {
                    r = CompareNum(s1, ref i1, s2, ref i2);
                    if (r != 0) return r;
                }
                else if (c1) return -1;
                else if (c2) return 1;

                i1++;
                i2++;
                // When one string runs out first it is the smaller, so "ab" precedes "abc".
                if ((i1 >= s1.Length) && (i2 >= s2.Length))
                {
                    return 0;
                }
                else if (i1 >= s1.Length) return -1;
                else if (i2 >= s2.Length) return 1;
            }            
        }
        
        // Compare two substrings that contain numbers in [ i1, i2 ] and
        // adjust the index as we go.
        private static int CompareNum(string s1, ref int i1, string s2, ref int i2)
        {
            // Get start and end index of the number section in both strings
            // Track number of leading zeroes
            // Track whether nonzero portion of substring does match in length
            int e1 = i1;
            int e2 = i2;
            int nzStart1 = i1;
            int nzStart2 = i2;
            ScanNumEnd(s1, i1, ref e1, ref nzStart1);
            ScanNumEnd(s2, i2, ref e2, ref nzStart2);

            int start1 = i1;
            i1 = e1 - 1;
            int start2 = i2;
            i2 = e2 - 1;

            int nzl1 = e1 - nzStart1;
            int nzl2 = e2 - nzStart2;

            // A longer nonzero part means a larger number, so "007", with one significant digit,
            // sorts before "12".
            if (nzl1 < nzl2) return -1;
            if (nzl1 > nzl2) return 1;

            // Lengths are equal here, so the digits compare pairwise from the first nonzero one.
            // An all-zero run has length zero and skips the loop.
            for (int j1 = nzStart1, j2 = nzStart2; j1 <= i1; j1++, j2++)
            {
                int r = s1[j1].CompareTo(s2[j2]);
                if (r != 0) return r;
            }
            // If all the nonzero digits match, the string with more zeroes is smaller
            int z1 = nzStart1 - start1;
            int z2 = nzStart2 - start2;
            if (z1 == z2) return 0;
            if (z1 > z2) return -1;
            return 1;
        }

        /// <summary>
        /// Sets end to one past the run's last digit and nzStart to its first nonzero digit. The
        /// break stops IsDigit from reading past the end of the string.
        /// </summary>
        private static void ScanNumEnd(string s, int start, ref int end, ref int nzStart)
        {
            nzStart = start;
            end = start;
            bool countZeros = true;
            while (System.Char.IsDigit(s, end))
            {
                if (countZeros && s[end].Equals('0'))
                {
                    nzStart++;
                }
                else countZeros = false;
                end++;
                if (end >= s.Length) break;
            }
        }
    }
}
