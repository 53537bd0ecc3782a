/*
 * Parses a text code block into a shape description, with settings from its S(...) section and
 * four field lists from its F, C, R and V sections. The constructor creates empty collections,
 * then calls extractSettings once and extractFields once per letter, and each call searches the
 * whole block on its own. extractFields cuts a section into top-level chunks separated by ';' and
 * passes each one to readField, which builds one CubeAutoField. Bad field syntax throws an
 * Exception with a message, but bad settings only stop parsing early.
 */
namespace Jallalin.ZalnoZa.Gui.PowerPointAuto
{
    using System.Collections.Generic;
    using System;

    internal class CubeAutoShape
    {
        public CubeAutoShapeType Type { set; get; }
        public Dictionary<string, string> Settings { private set; get; }
        public List<CubeAutoField> Filters { private set; get; }
        public List<CubeAutoField> Columns { private set; get; }
        public List<CubeAutoField> Rows { private set; get; }
        public List<CubeAutoField> Values { private set; get; }

        public CubeAutoShape(string codeBlock, CubeAutoShapeType type)
		{
            Type = type;
            Settings = new Dictionary<string, string>();
            Filters = new List<CubeAutoField>();
            Columns = new List<CubeAutoField>();
            Rows = new List<CubeAutoField>();
            Values = new List<CubeAutoField>();
            extractSettings(codeBlock);
            //format: F(PARAM1;[PAR1:1;PAR2:2;PAR3:5]PARAM2;[PAR1:P1;PAR2:1.5];PARAM3)
            extractFields(codeBlock, 'F', Filters);
            extractFields(codeBlock, 'C', Columns);
            extractFields(codeBlock, 'R', Rows);
            extractFields(codeBlock, 'V', Values);
        }

        /// <summary>
        /// Reads key:value pairs between the first "S(" and the next ')', split on ';';
        /// S(ChartType:AreaStacked) stores Settings["ChartType"] = "AreaStacked". Keys and values
        /// are not trimmed, and a repeated key keeps its last value. The first item without exactly
        /// one ':' ends parsing and keeps the pairs already stored, so S() adds nothing.
        /// </summary>
        private void extractSettings(string codeBlock)
        {
            int startIndex = codeBlock.IndexOf("S(");
            if (startIndex < 0)
            {
                return;
            }
            int toIndex = codeBlock.IndexOf(')', startIndex);
            if (toIndex <= 0)
            {
                return;
            }
            var settings = codeBlock.Substring((startIndex + 2), (toIndex - startIndex - 2));
            var settingsList = settings.Split(';');
            foreach(var item in settingsList)
            {
                string[] keyValuePair = item.Split(':');
                if(keyValuePair.Length != 2)
                {
                    return;
                }
                Settings[keyValuePair[0]] = keyValuePair[1];
            }
        }

        /// <summary>
        /// Message for both '[' errors in readField: a nested '[' and a '[' that comes after the
        /// name has ended.
        /// </summary>
        const string UNKNOWN_USE_OF_SQUARE_BRACKETS = "Unknown use of [";

        /// <summary>
        /// Scans from just after the first occurrence of the letter followed by '(' anywhere in the
        /// block. Parenthesis depth starts at 1, and brackets and straight quotes are tracked, so a
        /// ';' inside nested parentheses, brackets or quotes stays in the current chunk. The ')'
        /// that brings the depth to 0 closes the last chunk, which is added only if it is not
        /// blank. For F(Continent:Europe;Year:2000-2025), readField gets "Continent:Europe" and
        /// then "Year:2000-2025".
        /// </summary>
        private void extractFields(string codeBlock, char letter, List<CubeAutoField> fields)
        {
            int startIndex = codeBlock.IndexOf(letter.ToString() + "(");
            if (startIndex < 0)
            {
                return;
            }
            startIndex += 2;
            int parBrackets = 1;
            int paramBrackets = 0;
            bool inString = false;
            string reading = "";
            // If no closing ')' is reached, the loop runs to the end of the block and the pending
            // chunk is dropped.
            for (int i = startIndex; i < codeBlock.Length; i++)
            {
                if (!inString && codeBlock[i] == '(')
                {
                    parBrackets++;
                    reading += codeBlock[i].ToString();
                }
                else if (!inString && codeBlock[i] == ')')
                {
                    parBrackets--;
                    if (parBrackets > 0)
                    {
                        reading += codeBlock[i].ToString();
                    }
                }
                else if (!inString && codeBlock[i] == '[')
                {
                    paramBrackets++;
                    reading += codeBlock[i].ToString();
                }
                else if (!inString && codeBlock[i] == ']')
                {
                    paramBrackets--;
                    reading += codeBlock[i].ToString();
                }
                else if (codeBlock[i] == '\"')
                {
                    inString = !inString;
                    reading += codeBlock[i].ToString();
                }
                else if (!inString && paramBrackets == 0 && parBrackets == 1 && codeBlock[i] == ';')
                {
                    fields.Add(readField(reading));
                    reading = "";
                }
                else
                {
                    reading += codeBlock[i].ToString();
                }
                if (parBrackets == 0)
                { //end of reading
                    if (reading.Trim() != "")
                    {
                        fields.Add(readField(reading));
                    }
                    reading = "";
                    return;
                }
            }
        }
        /// <summary>
        /// Reads a chunk of the form [!]Name[key:value;key:value]:filter1,filter2, where a '!'
        /// after leading white space sets the not-applicable flag. The name runs up to the first
        /// '[' or top-level ':'. Quote characters, straight or curly, are dropped and stop every
        /// separator inside them from taking effect. Year:2000-2025 gives the name "Year" and
        /// filters 2000 through 2025.
        /// </summary>
        private CubeAutoField readField(string codeBlock)
        {
            CubeAutoField field;

            int parBrackets = 1;
            int paramBrackets = 0;
            bool inString = false;
            string reading = "";
            //field
            bool waitForFieldEnd = false;
            //parameters
            bool readParameters = false;
            //read
            bool readName = false;
            string readParName = "";
            //params
            Dictionary<string, string> fieldParameters = new Dictionary<string, string>();
            //filter
            List<string> fieldFilters = new List<string>();

           
            string fieldName = "";

            bool unApplicable = false;

            int i = 0;
            while (i < codeBlock.Length && char.IsWhiteSpace(codeBlock[i]))
            {
                i++;
            }
            if (i < codeBlock.Length && codeBlock[i] == '!')
            {
                unApplicable = true;
                i++;
            }
            readName = true;
            for (; i < codeBlock.Length; i++)
            {
                if (!inString && codeBlock[i] == '(')
                {
                    parBrackets++;
                }
                else if (!inString && codeBlock[i] == ')')
                {
                    parBrackets--;
                }
                else if (!inString && codeBlock[i] == '[')
                {
                    // Only one bracket group is allowed, right after the name. A '[' inside it,
                    // after ':' or after an earlier group throws.
                    paramBrackets++;
                    if (paramBrackets > 1)
                    {
                        throw new Exception(UNKNOWN_USE_OF_SQUARE_BRACKETS);
                    }
                    if (!readName)
                    {
                        throw new Exception(UNKNOWN_USE_OF_SQUARE_BRACKETS);
                    }
                    fieldName = reading.Trim();
                    reading = "";
                    readName = false;
                    readParameters = true;
                }
                else if (!inString && codeBlock[i] == ']')
                {
                    // Closing the group stores the pending parameter. A ']' with no key waiting,
                    // as in Name[], Name[a] or Name[a:1;], throws.
                    paramBrackets--;
                    if (readParameters && paramBrackets == 0)
                    { //one parameter has ended
                        if (readParName == "")
                        {
                            throw new Exception("Unexpected end of parameters for field: " + fieldName);
                        }
                        fieldParameters[readParName] = reading.Trim();
                        readParName = "";
                        reading = "";
                        readParameters = false;
                    }
                }
                else if (codeBlock[i] == '\"' || codeBlock[i] == '“' || codeBlock[i] == '”')
                {
                    inString = !inString;
                }
                else if (!inString && readParameters && codeBlock[i] == ';')
                {
                    fieldParameters[readParName] = reading.Trim();
                    readParName = "";
                    reading = "";
                }
                else if (!inString && readParameters && codeBlock[i] == ':')
                {
                    readParName = reading;
                    reading = "";
                }
                else if (!inString && paramBrackets == 0 && codeBlock[i] == ':')
                {
                    if (readName)
                    { 
                        //field name reading has ended
                        fieldName = reading.Trim();
                        reading = "";
                        readName = false;
                    }
                    waitForFieldEnd = true;
                    reading = "";
                }
                else if (!inString && waitForFieldEnd && codeBlock[i] == ',')
                {
                    fieldFilters.Add(reading.Trim());
                    reading = "";
                }
                else
                {
                    reading += codeBlock[i].ToString();
                }
            }
            
            // Leftover text becomes the name if no '[' or ':' came first, otherwise the last
            // filter value. Text after ']' with no following ':' throws unless it is white space.
            if (reading != "")
            {
                if (readName)
                { 
                    //text name wasn't read
                    fieldName = reading.Trim();
                }
                else if (waitForFieldEnd)
                {
                    fieldFilters.Add(reading.Trim());
                }
                else if (reading.Trim() != "")
                {
                    throw new Exception("Unexpected end");
                }
            }
            field = new CubeAutoField(fieldName, unApplicable);
            field.Parameters = fieldParameters;
            // A filter with exactly one '-', integers at both ends and MIN below MAX expands to
            // each integer in between, so 2000-2003 adds "2000", "2001", "2002" and "2003".
            // Others, such as 5-5, 10-2 or -3, are added as written.
            foreach (string filter in fieldFilters)
            {
                if (filter.Contains("-"))
                {
                    string[] minmax = filter.Split('-');
                    int min = 0;
                    int max = 0;
                    if (minmax.Length == 2)
                    { 
                        //MIN-MAX
                        if (int.TryParse(minmax[0], out min) && int.TryParse(minmax[1], out max))
                        {
                            if (min < max)
                            {
                                for (int number = min; number <= max; number++)
                                {
                                    field.Filter.Add(number.ToString());
                                }
                                continue;
                            }
                        }
                    }
                }
                field.Filter.Add(filter);
            }
            return field;
        }
    }
}
