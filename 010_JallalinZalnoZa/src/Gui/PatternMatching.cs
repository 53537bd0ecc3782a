/*
 * Tests a string against a simple wildcard filter and reports where the match lies. parseRegexp
 * trims, lowercases and splits the filter on '*'. Match lowercases the value and drops
 * non-breaking spaces. It then treats a single piece as a literal substring, and several pieces as
 * a prefix, a suffix and ordered middle parts, checked by startsWith, endsWith and indexOf with
 * '?' matching any one character. Positions found in the stripped text are mapped back to the
 * original value.
 */
using System;
using System.Text.RegularExpressions;

namespace Jallalin.ZalnoZa.Gui
{
    public class PatternMatching
    {
        /// <summary>
        /// Compares match with the start of full, with '?' matching any character; returns true
        /// once all of match is accepted, and false on a mismatch or if full runs out first.
        /// </summary>
        private static bool startsWith(string full, string match)
        {
            char[] cFull = full.ToCharArray();
            char[] cMatch = match.ToCharArray();
            int ifound = 0;
            for (int i = 0; i < cFull.Length; i++)
            {
                if (cMatch[ifound] == cFull[i] || cMatch[ifound] == '?')
                {
                    ifound++;
                }
                else
                {
                    return false;
                }
                if (ifound >= cMatch.Length) return true;
            }
            return false;
        }
        /// <summary>
        /// Same test as startsWith, aligned to the end of full; the length check keeps the start
        /// index from going negative.
        /// </summary>
        private static bool endsWith(string full, string match)
        {
            if (full.Length < match.Length) return false;
            char[] cFull = full.ToCharArray();
            char[] cMatch = match.ToCharArray();
            int ifound = 0;
            for (int i = cFull.Length - cMatch.Length; i < cFull.Length; i++)
            {
                if (cMatch[ifound] == cFull[i] || cMatch[ifound] == '?')
                {
                    ifound++;
                }
                else
                {
                    return false;
                }
                if (ifound >= cMatch.Length) return true;
            }
            return false;
        }
        /// <summary>
        /// Returns the first position at or after startIndex where match occurs, or -1. A mismatch
        /// moves i back by the matched count, so the loop restarts one past the previous start:
        /// finding "ab" in "aab" fails at i=1, resumes at 1 and returns 2 - 2 + 1 = 1.
        /// </summary>
        private static int indexOf(string full, string match, int startIndex)
        {
            char[] cFull = full.ToCharArray();
            char[] cMatch = match.ToCharArray();
            int ifound = 0;
            for (int i = startIndex; i < cFull.Length; i++)
            {
                if (cMatch[ifound] == cFull[i] || cMatch[ifound] == '?')
                {
                    ifound++;
                }
                else
                {
                    i -= ifound;
                    ifound = 0;
                }
                if (ifound >= cMatch.Length) 
                    return i - ifound+1;
            }
            return -1;
        }

        public static bool Match(string value, string regexp, out int from, out int to)
        {
            from = to = 0;
            bool activeFilter;
            string[] filters;
            string filterStart;
            string filterEnd;
            string filterMiddle;
            parseRegexp(regexp, out activeFilter, out filters, out filterStart, out filterEnd, out filterMiddle);
            // A blank filter or an empty value counts as a match spanning the whole value, and to
            // is -1 for null.
            if (!activeFilter || String.IsNullOrEmpty(value))
            {
                to = value == null ? -1 : value.Length - 1;
                return true;
            }

            string sValLower = value.ToLower();
            string sVal = sValLower.Replace("\u00A0", string.Empty);
            char[] cVal = sValLower.ToCharArray();
            char[] cValNospace = sVal.ToCharArray();
            int[] cIndexes = new int[sVal.Length];
            for (int i = 0, j = 0; i < cVal.Length; i++)
            {
                if (j < cValNospace.Length && cVal[i] == cValNospace[j])
                {
                    cIndexes[j] = i;
                    j++;
                }
            }

            if (filters.Length == 0) return false;
            // Without '*' the filter is searched as a literal substring, so '?' is not a wildcard
            // here; "ll" in "hello" gives 2..3.
            if (filters.Length == 1)
            {
                if (sVal.Contains(filters[0]))
                {
                    from = sVal.IndexOf(filters[0]);
                    to = from + filters[0].Length - 1;
                    from = cIndexes[from];
                    to = cIndexes[to];
                    return true;
                }
                else return false;
            }
            // An empty first or last piece means no required prefix or suffix; after a prefix
            // match, from stays 0.
            int searchFrom = filters[0].Length;
            bool started = false;
            bool ended = false;
            if (filters[0] != "")
            {
                if (!startsWith(sVal, filters[0]))
                {
                    return false;
                }
                else { to = filters[0].Length - 1; started = true; }
            }
            if (filters[filters.Length - 1] != "")
            {
                if (!endsWith(sVal, filters[filters.Length - 1]))
                {
                    return false;
                }
                else
                {
                    // This is a provisional start when there is no prefix; started stays false, so
                    // the first middle piece found replaces it.
                    if (!started) from = sVal.Length - filters[filters.Length - 1].Length;
                        
                    to = sVal.Length - 1;
                    ended = true;
                }
            }

            // Middle pieces must occur in order after the prefix and before a suffix, each searched
            // from the end of the previous one; -1 fails the ind >= searchFrom test.
            for (int i = 1; i < filters.Length - 1; i++)
            {
                if (filters[i] == "") continue;
                int ind = indexOf(sVal, filters[i], searchFrom);
                if (!started)
                {
                    from = ind;started = true;
                }
                // With a suffix, middle pieces must also end before it: "ab*c*bc" on "abcbc" finds
                // "c" at 2, and 2 + 1 <= 5 - 2 holds.
                if (ind >= searchFrom && (!ended || ind + filters[i].Length <= sVal.Length - filters[filters.Length - 1].Length))
                {
                    searchFrom = ind + filters[i].Length;
                    if (to < searchFrom - 1 && !ended) to = searchFrom - 1;
                }
                else
                {
                    from = to = 0;
                    return false;
                }
            }
            from = cIndexes[from];
            to = cIndexes[to];
            return true;
        }

        public static bool Match(string value, string regexp)
        {
            int index;
            int length;
            return Match(value, regexp, out index, out length);
        }

        /// <summary>
        /// Split keeps empty entries, so "*abc" gives ["", "abc"], which Match reads as no prefix.
        /// filterStart, filterEnd and filterMiddle take the text before '&lt;', after '&gt;' and
        /// between them.
        /// </summary>
        private static void parseRegexp(string regexp, out bool activeFilter, out string[] filters, out string filterStart, out string filterEnd, out string filterMiddle)
        {
            string r = regexp.Trim().ToLower();
            // A blank filter disables matching; filters stays null because Match returns before
            // reading it.
            if (r == "")
            {
                activeFilter = false;
                filterStart = filterEnd = filterMiddle = "";
                filters = null;
                return;
            }
            activeFilter = true;
            filters = r.Split(new string[] { "*" }, StringSplitOptions.None);

            filterStart = "";
            filterEnd = "";
            filterMiddle = r;

            string[] sp1 = filterMiddle.Split(new char[] { '<' });
            if (sp1.Length > 1)
            {
                filterStart = sp1[0];
                filterMiddle = sp1[1];
            }
            string[] sp2 = filterMiddle.Split(new char[] { '>' });
            if (sp2.Length > 1)
            {
                filterEnd = sp2[1];
                filterMiddle = sp2[0];
            }
        }
    }
}
