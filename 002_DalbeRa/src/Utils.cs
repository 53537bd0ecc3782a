/*
 * Static helpers with no fields, so each call depends only on its arguments, the file system,
 * application settings or the current thread's culture. They cover null fallbacks, list-to-text
 * joins, date maths that turns dates into fractional years against a reference year and back,
 * per-year series kept as short-keyed dictionaries that can be added, subtracted or summed across
 * keys, and unit conversions for production, price and area. File, mail, DataTable and bitmap
 * utilities complete the set. ToDataTable is an extension method, so the class must stay static
 * and non-generic.
 */
using Microsoft.Exchange.WebServices.Data;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Dynamic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.ComponentModel;
using System.Configuration;
using System.Windows.Media.Imaging;
using System.Text.RegularExpressions;
using System.Globalization;
using System.Threading;

namespace DalbeRa
{
    public static class Utils
    {
        /// <summary>
        /// Every ISNULL overload returns value when it is non-null and newvalue otherwise, like
        /// value ?? newvalue; the string overload treats an empty string as a value.
        /// </summary>
        public static float ISNULL(float? value, float newvalue)
        {
            if (value == null) return newvalue;
            else return value.Value;
        }

        public static int ISNULL(int? value, int newvalue)
        {
            if (value == null) return newvalue;
            else return value.Value;
        }

        public static short ISNULL(short? value, short newvalue)
        {
            if (value == null) return newvalue;
            else return value.Value;
        }

        public static double ISNULL(double? value, double newvalue)
        {
            if (value == null) return newvalue;
            else return value.Value;
        }

        public static DateTime ISNULL(DateTime? value, DateTime newvalue)
        {
            if (value == null) return newvalue;
            else return value.Value;
        }

        public static string ISNULL(string value, string newvalue)
        {
            if (value == null) return newvalue;
            else return value;
        }

        public static bool ISNULL(bool? value, bool newvalue)
        {
            if (value == null) return newvalue;
            else return value.Value;
        }

        public static PType ISNULL(PType? value, PType newvalue)
        {
            if (value == null) return newvalue;
            else return value.Value;
        }
        public static HCT ISNULL(HCT? value, HCT newvalue)
        {
            if (value == null) return newvalue;
            else return value.Value;
        }

        public static DetailType ISNULL(DetailType? value, DetailType newvalue)
        {
            if (value == null) return newvalue;
            else return value.Value;
        }

        //misc

        public static string EnumToText(System.Enum e)
        {
            // Type.GetType with a namespace-qualified name and no assembly name searches only the
            // calling assembly and the core library, returning null when nothing is found, so text
            // comes back only for these three enum types when they resolve; any other enum gives
            // an empty string.
            if (e.GetType() == Type.GetType("Forecast.Objects.RevenueDetail")) return e.ToString();
            else if (e.GetType() == Type.GetType("Forecast.Objects.RevenueCategory")) return e.ToString();
            else if (e.GetType() == Type.GetType("Forecast.Objects.RevenueGroup")) return e.ToString();

            return "";
        }

        public static string ProperCase(string stringToFormat)
        {
            // Casing follows the current thread's culture. ToTitleCase leaves all-capital words
            // alone, which is why the text is lowered first: "OIL FIELD" becomes "Oil Field".
            TextInfo myTI = System.Threading.Thread.CurrentThread.CurrentCulture.TextInfo;

            // If string is not empty
            if (!string.IsNullOrEmpty(stringToFormat))
            {
                // Set Proper Casing
                return myTI.ToTitleCase(stringToFormat.ToLower());
            }

            // Return empty string
            return string.Empty;
        }

        /// <summary>
        /// o is the left operand and val the right: o = 10, val = 4 gives 14, 6, 2.5, 40 or 10000
        /// for +, -, /, * and ^. A null o, a null op or any other op string returns val unchanged.
        /// </summary>
        public static float ValOp(float? o, float val, string op)
        {
            float v = val;
            float input_val = ISNULL(o, 0);

            if (op == null || o == null) v = val;
            else if (ISNULL(op, "") == "+") v = input_val + val;
            else if (ISNULL(op, "") == "-") v = input_val - val;
            else if (ISNULL(op, "") == "/") v = input_val / val;
            else if (ISNULL(op, "") == "*") v = input_val * val;
            else if (ISNULL(op, "") == "^") v = (float)Math.Pow(input_val, val);

            return v;
        }

        public static bool IsNumeric(object o)
        {
            // Only the runtime type is tested, so a boxed number is true while a numeric string
            // such as "12", a char or a bool is false; o must not be null, since GetType is called
            // on it.
            switch (Type.GetTypeCode(o.GetType()))
            {
                case TypeCode.SByte:
                case TypeCode.Byte:
                case TypeCode.Int16:
                case TypeCode.UInt16:
                case TypeCode.Int32:
                case TypeCode.UInt32:
                case TypeCode.Int64:
                case TypeCode.UInt64:
                case TypeCode.Single:
                case TypeCode.Double:
                case TypeCode.Decimal:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// With add set, moves d by incDate years, a whole calendar year at a time, then any
        /// fraction as that share of the year reached so far. With add
        /// cleared, incDate is used as an absolute year for the same month and day.
        /// </summary>
        public static DateTime newDate(DateTime d, float incDate, bool add = true)
        {
            int month = d.Month;
            int day = d.Day;
            int year = d.Year;
            int bugYear = 0;

            float date = incDate * 1;
            // day is used only by the absolute-year branch; clamping 29 February to the 28th stops
            // new DateTime from throwing for a non-leap target year, while AddYears handles that
            // case itself.
            if (month == 2 && day == 29) day = 28;
            DateTime newDate;

            if (add)
            {
                newDate = d;

                // A result before year 1 is refused: the message is written and d comes back
                // unchanged, as for year 2020 with incDate -2025.
                if (d.Year + incDate < 1) { Console.Write("\nError at providing year:" + (d.Year + (int)incDate)); return newDate; }

                // Whole years are applied one at a time, then any fraction left as days on the
                // length of the year reached so far: from 2021-01-01 with 1.5, AddYears gives
                // 2022-01-01, then 0.5 × 365 = 182.5 days gives 2022-07-02 at 12:00. Negative
                // values walk back the same way.
                while (Math.Abs(date) > 0)
                {
                    int sign;
                    if (date > 0) sign = 1; else sign = -1;

                    if (Math.Abs(date) >= 1)
                    {
                        // Each step moves one calendar year, so adding 1 year
                        // from 2020-03-01 lands on 2021-03-01.
                        newDate = newDate.AddYears(sign);

                        if (date > 0) date--; else date++;
                    }
                    else
                    {
                        if (DateTime.IsLeapYear(newDate.Year)) newDate = newDate.AddDays(date * 366); else newDate = newDate.AddDays(date * 365);
                        date = 0;
                    }
                }

                if (d.Year > 2200 && incDate > 200)
                {
                    bugYear = year + 200;
                    Console.Write("\nError at providing year. Desired year of :" + (year + (int)incDate));
                }
                else if (d.Year < 1800 && incDate < 0)
                {
                    bugYear = year;
                    Console.Write("\nError at providing year. Desired year of :" + (year + (int)incDate));
                }
        }
            else // If we are substracting we can presume that we want a fixed date
            {
                // The sign and fraction of incDate are dropped and the year is clamped to
                // 1800–2200: from 2020-02-29, both 2023.7 and -2023 give 2023-02-28, and 2500
                // gives 2200-02-28 with a message.
                bugYear = (int)Math.Abs(incDate);

                if (bugYear > 2200) { bugYear = 2200; Console.Write("\nError at providing year. Desired year of :" + (int)incDate); }
                else if (bugYear < 1800) { bugYear = 1800; Console.Write("\nError at providing year. Desired year of :" + (int)incDate); }

                newDate = new DateTime(bugYear, month, day);
            }

            return newDate;

        }

        public static float yearShare(int d, bool left = true)
        {
            // d is a day of year on a 365-day base. left gives the share from day d to year end,
            // counting d: d = 1 gives 1.0, d = 183 about 0.501, and d = 366 gives 0; otherwise d /
            // 365.
            if (left) return (366f - d) / 365f;
            else return d / 365f;
        }

        public static SortedDictionary<short, float> timeInterval_inDate(DateTime d, int timeInterval)
        {
            SortedDictionary<short, float> years = new SortedDictionary<short, float>();

            // The window is timeInterval × 30 days ending at d. When it starts after 1 January,
            // d's year gets weight 1; otherwise the weight splits by days between d's year and the
            // one before, adding to 1. Day 46 with 3 gives 90 days: 46/90 ≈ 0.511 now and 44/90 ≈
            // 0.489 before. A day equal to the window length adds the earlier year with 0.
            int days = timeInterval * 30;
            if (d.DayOfYear - days > 0) years.Add((short)d.Year, 1);
            else
            {
                years.Add((short)d.Year, (float)d.DayOfYear / (float)days);
                years.Add((short)(d.Year - 1), (float)(days - d.DayOfYear) / (float)days);
            }

            return years;
        }

        public static bool closestDate(DateTime d1, DateTime d2, int dateToCheck)
        {
            // The reference point is 1 June of dateToCheck; true means d1 is strictly nearer in
            // either direction, so a tie returns false.
            DateTime d = new DateTime(dateToCheck, 6, 1);

            if ((d1 - d).Duration() < (d2 - d).Duration()) return true;
            else return false;
        }

        public static string ArrayToText(int[] array, string separator)
        {
            string s = "";

            for (short i = 0; i < array.Length; i++)
            {
                if (i == 0)
                    s = array[i].ToString();
                else
                    s = s + separator + array[i].ToString();
            }
            return s;
        }

        public static string ArrayToText(List<object> array, string separator)
        {
            string s = "";

            for (short i = 0; i < array.Count; i++)
            {
                if (i == 0)
                    s = array[i].ToString();
                else
                    s = s + separator + array[i].ToString();
            }
            return s;
        }

        /// <summary>
        /// Quotes go only between items: a, b, c with "," gives a','b','c, with no quote before the
        /// first item or after the last, so one more pair around the result gives 'a','b','c'. A
        /// single item comes back bare, and valueIsString false gives a plain join.
        /// </summary>
        public static string ArrayToText(List<string> array, string separator, bool valueIsString = true)
        {
            string s = "";
            string quote = "'";

            if (!valueIsString) quote = "";

            for (short i = 0; i < array.Count; i++)
            {
                if (i == 0)
                    s = array[i].ToString();
                else
                    s = s + separator + quote + array[i].ToString();
                if (i < array.Count-1) s += quote;
            }
            return s;
        }

        public static string ListToText(List<int> array, string separator)
        {
            string s = "";
            // A null list gives an empty string instead of throwing.
            if (array!=null) 
            { 
            for (short i = 0; i < array.Count; i++)
            {
                if (i == 0)
                    s = array[i].ToString();
                else
                    s = s + separator + array[i].ToString();
            }
            }
            return s;
        }

        public static string ListToText(List<string> array, string separator)
        {
            string s = "";
            if (array!=null)
            { 
            for (short i = 0; i < array.Count; i++)
            {
                if (i == 0)
                    s = array[i].ToString();
                else
                    s = s + separator + array[i].ToString();
            }
            }
            return s;
        }

        public static int Year(DateTime time)
        {
            return time.Year;
        }

        public static float vectorizeDateTime(DateTime d, short? refYear=null, bool countDateDayIn=true)
        {
            // The fraction is days before d (through d when countDateDayIn is false) over the
            // length of d's year, plus whole years since refYear: 2020-07-01 is day 183 of 366,
            // giving 182/366 ≈ 0.497, or 2.497 with refYear 2018.
            DateTime lastOfYear = new DateTime(d.Year, 12, 31);

            float vector = (float)(d.DayOfYear - (countDateDayIn?1:0)) / lastOfYear.DayOfYear;

            //Adding referenced year quota to it
            if (refYear != null)
            {
                vector += (d.Year - (int)refYear.Value);
            }


            return vector;
        }

        //Inverse vectorizeDateTime
        public static DateTime DateTimeFromRefencedValue(float x, short refYear)
        {
            // Math.Floor keeps negative offsets right: x = -0.25 with refYear 2020 gives 2019 and
            // fraction 0.75, so 274 days after 1 January, 2 October 2019. x = 2.497 from 2018
            // returns 2020-07-01; a fraction near 1 can round to a full year of days and land on 1
            // January of the next year.
            int year = (int)Math.Floor(refYear + x);
            float refYearQuota = x - (year - refYear);

            DateTime lastOfYear = new DateTime(year, 12, 31);
            int day_rest = (int)Math.Round(refYearQuota * lastOfYear.DayOfYear, 0);

            DateTime firstOfYear = new DateTime(year, 1, 1);
            // The rest counts the days after 1 January, so a fraction that rounds to 0 gives 1
            // January and the date never goes back into the previous year.
            firstOfYear = firstOfYear.AddDays(Math.Max(day_rest, 0));

            return firstOfYear;
        }

        /// <summary>
        /// d must be a boxed float, read as a year offset from refYear, or a DateTime; anything
        /// else, a double included, fails the cast.
        /// </summary>
        public static int nrDaysInDeltaTime(object d, short refYear)
        {
            //Handle parameter both as float and as DateTime types.
            DateTime date; if (d is float) date = Utils.DateTimeFromRefencedValue((float)d, refYear); else date = (DateTime)d;

            // Days count from 1 January of refYear as day 1: 2020-12-31 against 2020 gives 366,
            // and Ceiling turns a time of day into a further day, so 2020-01-01 12:00 gives 2.
            DateTime refDate = new DateTime((int)refYear, 1, 1);

            //Add 1 day as the first date should count as 1. Sometimes this will lead to 366 days which is correct
            return (int)Math.Ceiling((date - refDate).TotalDays+1);
        }

        public static int DaysInYear(short year)
        {
            DateTime refDate = new DateTime(year, 1, 1);

            //Add 1 day as the first date should count as 1. Sometimes this will lead to 366 days which is correct
            return (int)Math.Ceiling((new DateTime(year, 12, 31).Date - refDate).TotalDays + 1);
        }

        public static List<int> convertToList_Int(int d)
        {
            return new List<int> { d };
        }

        /// <summary>
        /// A null array gives an empty list; the other array and list overloads below do the same.
        /// </summary>
        public static List<int> convertToList_Int(int[] d)
        {
            var l = new List<int>();

            if (d != null)
                for (int i = 0; i < d.Length; i++)
                {
                    l.Add(d[i]);
                }

            return l;
        }

        public static List<string> convertToList_String(string d)
        {
            return new List<string> { d };
        }

        public static List<string> convertToList_String(string[] d)
        {
            var l = new List<string>();

            if (d != null)
                for (int i = 0; i < d.Length; i++)
                {
                    l.Add(d[i]);
                }

            return l;
        }

        public static List<string> convertToList_String(int d)
        {
            return new List<string> { d.ToString() };
        }

        public static List<string> convertToList_String(int[] d)
        {
            var l = new List<string>();

            if (d != null)
                for (int i = 0; i < d.Length; i++)
                {
                    l.Add(d[i].ToString());
                }

            return l;
        }

        public static List<string> convertToList_String(List<int> d)
        {
            var l = new List<string>();

            if (d != null)
                for (int i = 0; i < d.Count; i++)
                {
                    l.Add(d[i].ToString());
                }

            return l;
        }

        public static Dictionary<short, float> sumDictionary(Dictionary<short, float> d1, Dictionary<short, float> d2)
        {
            var result = new Dictionary<short, float>();
            float yearValue = 0;
            bool inDic = false;

            // Years run from the lowest to the highest key in either dictionary; with both sides
            // null or empty the 2200 and 0 fallbacks skip the loop and give an empty result. inDic
            // is never reset, so after the first year found every later year is added, gaps as 0:
            // d1 {2020: 1, 2022: 3} with d2 null gives {2020: 1, 2021: 0, 2022: 3}.
            short year = (short)Math.Min((d1 != null && d1.Count > 0 ? d1.Keys.Min() : 2200), (d2 != null && d2.Count > 0 ? d2.Keys.Min() : 2200));
            for (; year <= Math.Max((d1 != null && d1.Count > 0 ? d1.Keys.Max() : 0), (d2 != null && d2.Count > 0 ? d2.Keys.Max() : 0)); year++)
            {
                yearValue = 0;
                if (d1 != null && d1.ContainsKey(year)) { yearValue = d1[year]; inDic = true; }
                if (d2 != null && d2.ContainsKey(year)) { yearValue += d2[year]; inDic = true; }
                if (inDic) result.Add(year, yearValue);
            }

            return result;
        }

        public static Dictionary<short, float> subtractDictionary(Dictionary<short, float> d1, Dictionary<short, float> d2)
        {
            var result = new Dictionary<short, float>();
            float yearValue = 0f;
            bool inDic = false;

            // Each year holds d1 minus d2, so a year only in d2 turns negative: {2020: 5} minus
            // {2020: 2, 2021: 1} gives {2020: 3, 2021: -1}. A null or empty side starts the walk
            // at year 0, but nothing is added before the first key found.
            short year = (short)Math.Min((d1 != null && d1.Count > 0 ? d1.Keys.Min() : 0), (d2 != null && d2.Count > 0 ? d2.Keys.Min() : 0));
            for (; year <= Math.Max((d1 != null && d1.Count > 0 ? d1.Keys.Max() : 0), (d2 != null && d2.Count > 0 ? d2.Keys.Max() : 0)); year++)
            {
                yearValue = 0f;
                if (d1 != null && d1.ContainsKey(year)) { yearValue = d1[year]; inDic = true; }
                if (d2 != null && d2.ContainsKey(year)) { yearValue -= d2[year]; inDic = true; }
                if (inDic) result.Add(year, yearValue);
            }

            return result;
        }

        internal static Dictionary<short, float> GroupDictionary(Dictionary<object, Dictionary<short, float>> d)
        {
            var result = new Dictionary<short, float>();

            // Each inner series is walked from its own lowest to highest year, adding 0 where it
            // has no entry, so gaps inside any range still appear: {A: {2020: 1, 2022: 2}, B:
            // {2021: 5}} gives {2020: 1, 2021: 5, 2022: 2}. Null or empty inner series and a null
            // d add nothing.
            if (d != null)
                foreach (var key in d.Keys)
                {
                    if ((d[key] != null) && (d[key].Count > 0))
                        for (short y = d[key].Keys.Min(); y <= d[key].Keys.Max(); y++)
                        {
                            if (result.ContainsKey(y))
                                result[y] = (result.ContainsKey(y) ? result[y] : 0) + (d[key].ContainsKey(y) ? d[key][y] : 0);
                            else
                                result.Add(y, (result.ContainsKey(y) ? result[y] : 0) + (d[key].ContainsKey(y) ? d[key][y] : 0));
                        }
                }

            return result;
        }


        public static Dictionary<short, float> GroupDictionary(Dictionary<PType, Dictionary<short, float>> d)
        {
            // Entries are re-keyed as objects so the object overload does the summing; d itself
            // must not be null here, since its Keys are read directly.
            Dictionary<object, Dictionary<short, float>> dObj = new Dictionary<object, Dictionary<short, float>>();

            foreach (var key in d.Keys) dObj.Add(key, d[key]);

            return GroupDictionary(dObj);
        }

        public static Dictionary<short, float> GroupDictionary(Dictionary<int, Dictionary<short, float>> d)
        {
            Dictionary<object, Dictionary<short, float>> dObj = new Dictionary<object, Dictionary<short, float>>();

            foreach (var key in d.Keys) dObj.Add(key, d[key]);

            return GroupDictionary(dObj);
        }

        public static void OpenFile(string pFilepath)
        {
            // A path that does not exist is ignored without any message.
            if (File.Exists(pFilepath))
            {
                Process process = new Process();
                process.StartInfo = new ProcessStartInfo
                {
                    FileName = pFilepath
                };
                process.Start();
            }
        }

        public static string RenameFilePath(string pFilepath, string extension)
        {
            string pRenamedFilePath = pFilepath;

            int increment = 1;

            while (File.Exists(pRenamedFilePath))
            {
                // pFilepath must end in "." plus extension, given without its dot. Each try
                // rebuilds from the original, so report.xlsx with "xlsx" tries report(1).xlsx,
                // then report(2).xlsx, without stacking suffixes; a free original path is returned
                // as is.
                pRenamedFilePath = pFilepath.Substring(0, pFilepath.Length - extension.Length - 1) + "(" + (increment++) + ")." + extension;
            }

            return pRenamedFilePath;
        }

        public static string RemoveIllegalFromFilenameAndPath(string pFilename)
        {
            // The file-name set includes the directory separators and the colon, so a full path
            // passed in loses them and comes back as one flat name.
            string illegalChars = new string(Path.GetInvalidFileNameChars()) + new string(Path.GetInvalidPathChars());
            Regex regex = new Regex(string.Format("[{0}]", Regex.Escape(illegalChars)));
            return regex.Replace(pFilename, "");
        }

        public static void SendEmail(string pFromAccount, string pToRecipients, string pCcRecipients, string pSubject, string pBody)
        {
            ExchangeService service = null;

            // Only the TechnologySupport sender gets a configured service, with its password read
            // from application settings.
            if (pFromAccount.Equals("TechnologySupport"))
            {
                service = new ExchangeService(ExchangeVersion.Exchange2007_SP1);
                service.Credentials = new WebCredentials("TechnologySupport", ConfigurationManager.AppSettings["TechnologySupportPassword"], "corp.example");
                service.Url = new Uri("https://mail.corp.example/EWS/Exchange.asmx");
            }

            EmailMessage mail = new EmailMessage(service);
            // Each recipient argument is added as one address entry, and the body is sent as HTML.
            mail.ToRecipients.Add(pToRecipients);
            mail.CcRecipients.Add(pCcRecipients);
            mail.Subject = pSubject;
            mail.Body = new MessageBody(pBody);
            mail.Body.BodyType = BodyType.HTML;
            mail.Send();
        }


        /// <summary>
        /// Standard method to get the last x characters from a string
        /// </summary>
        /// <param name="source">The string that needs to be truncated</param>
        /// <param name="tail_length">The number of characters you need</param>
        /// <returns></returns>
        public static string GetLastCharacter(string source, int tail_length)
        {
            // A tail_length at or above the length returns the whole string: "ABCDEF" with 2 gives
            // "EF", with 10 gives "ABCDEF".
            if (tail_length >= source.Length)
                return source;

            return source.Substring(source.Length - tail_length);
        }

        public static double ConvertProduction(float value, ProductionUnit fromUnit, ProductionUnit toUnit, TimeUnit fromTime = TimeUnit.year, TimeUnit toTime = TimeUnit.year)
        {
            // Each production entry is what one unit is worth in boe and each time entry how many
            // days one period lasts; the value goes to boe per day, then to the target: 1 mmboe
            // per year is 1 × 1e6 ÷ 365.25 ≈ 2737.85 boe per day. The arithmetic is in float, only
            // the result widens to double, and a unit absent from a table makes the SortedList
            // indexer throw KeyNotFoundException.
            var productionUnitConvMap = new SortedList<ProductionUnit, float>();
            var timeUnitConvMap = new SortedList<TimeUnit, float>();

            //Barrels of oil equivalent to convert to:
            productionUnitConvMap[ProductionUnit.boe] = 1f;
            productionUnitConvMap[ProductionUnit.mboe] = 1e3f;
            productionUnitConvMap[ProductionUnit.mmboe] = 1e6f;
            productionUnitConvMap[ProductionUnit.bboe] = 1e9f;
            //Cubic feet of gas equivalent to convert to:
            productionUnitConvMap[ProductionUnit.cfe] = 1.0f / (6f * 1000f);
            productionUnitConvMap[ProductionUnit.mcfe] = 1e3f / (6f * 1000f);
            productionUnitConvMap[ProductionUnit.mmcfe] = 1e6f / (6f * 1000f);
            productionUnitConvMap[ProductionUnit.bcfe] = 1e9f / (6f * 1000f);
            //Standard cubic meter to convert to: 
            productionUnitConvMap[ProductionUnit.sm3] = 6.439e-03f;
            productionUnitConvMap[ProductionUnit.msm3] = 6.439f;
            productionUnitConvMap[ProductionUnit.mmsm3] = 6439f;

            //Days to convert to:
            //30.4375 = 365.25/12
            timeUnitConvMap[TimeUnit.day] = 1f;
            timeUnitConvMap[TimeUnit.month] = 30.4375f;
            timeUnitConvMap[TimeUnit.year] = 365.25f;

            return value * productionUnitConvMap[fromUnit] * (1 / timeUnitConvMap[fromTime]) * (1 / productionUnitConvMap[toUnit]) * timeUnitConvMap[toTime];
        }

        public static double ConvertUsdPerProduction(float value, PricePerUnit fromUnit, PricePerUnit toUnit)
        {
            // Each entry is what 1 USD per that unit equals in USD per boe, so value × from ÷ to
            // converts: 50 usdPerBoe is 50 ÷ 0.001 = 50000 usdPerMboe, or 50 ÷ 6 ≈ 8.33
            // usdPerMcfe.
            var priceUnitConvMap = new SortedList<PricePerUnit, float>();

            //USD per barrel oil equivalent to convert to:
            priceUnitConvMap[PricePerUnit.usdPerBoe] = 1f;
            priceUnitConvMap[PricePerUnit.usdPerMboe] = 1.0f / 1e3f;
            priceUnitConvMap[PricePerUnit.usdPerMmboe] = 1.0f / 1e6f;
            priceUnitConvMap[PricePerUnit.usdPerBboe] = 1.0f / 1e9f;

            //USD per cubic feet of gas equivalent to convert to:
            priceUnitConvMap[PricePerUnit.usdPerCfe] = (6f * 1000f);
            priceUnitConvMap[PricePerUnit.usdPerMcfe] = 6f;
            priceUnitConvMap[PricePerUnit.usdPerMmcfe] = (6) / 1e3f;
            priceUnitConvMap[PricePerUnit.usdPerBcfe] = (6) / 1e6f;

            return value * priceUnitConvMap[fromUnit] * 1 / priceUnitConvMap[toUnit];
        }
        public static double ConvertArea(float value, AreaUnit fromUnit, AreaUnit toUnit)
        {
            var areaUnitConvMap = new SortedList<AreaUnit, float>();

            //square kilometers to convert to:
            areaUnitConvMap[AreaUnit.square_Km] = 1f;
            // This factor and the mile factor are written as the inverse of km² per unit, which
            // gives the number of units in one square km like the rest of the
            // table.
            areaUnitConvMap[AreaUnit.Acres] = 1 / 0.0040468564f;
            areaUnitConvMap[AreaUnit.square_Metter] = 1000f * 1000f;
            areaUnitConvMap[AreaUnit.square_Foot] = 9293681f;
            areaUnitConvMap[AreaUnit.square_Inch] = 6.4516134e+08f;
            areaUnitConvMap[AreaUnit.square_Mile] = 1 / 2.5899892f;
            areaUnitConvMap[AreaUnit.Hectare] = 100f;
            areaUnitConvMap[AreaUnit.square_Yard] = 836820f;

            // Entries are units per square km, so the value is divided into square km and then
            // multiplied out: 1 Hectare is 1 ÷ 100 × 1000000 = 10000 square_Metter.
            return value / areaUnitConvMap[fromUnit] * areaUnitConvMap[toUnit];
        }

        //creates a DataTable from IList<T>
        public static DataTable ToDataTable<T>(this IList<T> data)
        {
            // Columns follow the properties of the declared type T, not each item's runtime type.
            // Nullable property types are unwrapped, since DataColumn rejects Nullable<T>, and
            // nulls are stored as DBNull; an empty list gives columns but no rows.
            PropertyDescriptorCollection props =
                    TypeDescriptor.GetProperties(typeof(T));
            DataTable table = new DataTable();
            for (int i = 0; i < props.Count; i++)
            {
                PropertyDescriptor prop = props[i];
                table.Columns.Add(prop.Name, Nullable.GetUnderlyingType(prop.PropertyType) ?? prop.PropertyType);
            }
            foreach (T item in data)
            {
                DataRow newRow = table.NewRow();
                foreach (PropertyDescriptor prop in props)
                {
                    newRow[prop.Name] = prop.GetValue(item) ?? DBNull.Value;
                }
                table.Rows.Add(newRow);
            }

            return table;
        }

        public static BitmapImage ConvertByteArrayToBitmapImage(byte[] pImageData)
        {
            if (pImageData == null || pImageData.Length == 0)
                return null;

            BitmapImage bitmap = new BitmapImage();
            using (var stream = new MemoryStream(pImageData))
            {
                stream.Position = 0;

                bitmap.BeginInit();
                bitmap.CreateOptions = BitmapCreateOptions.PreservePixelFormat;
                // OnLoad decodes the whole image during EndInit, so the stream can be disposed
                // when the using block ends; Freeze then makes the bitmap read-only and usable
                // from other threads.
                bitmap.CacheOption = BitmapCacheOption.OnLoad;
                bitmap.UriSource = null;
                bitmap.StreamSource = stream;
                bitmap.EndInit();
            }
            bitmap.Freeze();
            return bitmap;
        }

        public static byte[] ConvertBitmapSourceToByteArray(BitmapSource source)
        {
            PngBitmapEncoder png = new PngBitmapEncoder();
            BitmapFrame frame = BitmapFrame.Create(source);
            png.Frames.Add(frame);

            MemoryStream stream = new MemoryStream();
            png.Save(stream);

            return stream.ToArray();
        }

        public static string GetClickOnceApplicationVersion()
        {
            // The deployed version is returned only when the program runs from a network
            // deployment; any other launch gives "(Debug)".
            if(System.Deployment.Application.ApplicationDeployment.IsNetworkDeployed)
                return System.Deployment.Application.ApplicationDeployment.CurrentDeployment.CurrentVersion.ToString();
            else
                return "(Debug)";
        }
    }
}
