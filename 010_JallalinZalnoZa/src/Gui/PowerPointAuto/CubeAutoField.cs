using System.Collections.Generic;

namespace Jallalin.ZalnoZa.Gui.PowerPointAuto
{
    /// <summary>
    /// used in the SlideEntry.  Provides filtering -- a list of values that can filter a PowerPoint query parameter 
    /// If Exclude is true, that turns the filter into a blacklist (ALL values except those listed) as opposed to the default whitelist (ONLY values list)
    /// </summary>
    class CubeAutoField
    {
        /// <summary>
        /// Aka "Column" number.
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// A list of eligible items
        /// </summary>
        public List<string> Filter { get; private set; }
        /// <summary>
        /// Determines whether the filter represents the only eligible values (false) or the only ineligible values (true)
        /// </summary>
        public bool Exclude { get; private set; }

        /// <summary>
        /// An optional dictionary of parameters 
        /// </summary>
        public Dictionary<string, string> Parameters { get; set; }

        /// <summary>
        /// Filter always starts as an empty list, never null, so callers can add values without a
        /// null check. Exclude stays false here, making the field a whitelist by default.
        /// Parameters is left null until assigned.
        /// </summary>
        public CubeAutoField(string name)
        {
            Name = name;
            Filter = new List<string>();
        }

        /// <summary>
        /// Chains to the name constructor first, so Filter is created before Exclude is set.
        /// </summary>
        public CubeAutoField(string name, bool exclude) : this(name)
        {
            Exclude = exclude;
        }
    }
}
