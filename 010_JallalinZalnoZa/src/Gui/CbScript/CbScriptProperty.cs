using Jallalin.ZalnoZa.Gui.TabElements;

namespace Jallalin.ZalnoZa.Gui.CbScript
{
    /// <summary>
    /// Each property in a chart configuration that can be used in the cb scripting language is parsed into a CbScriptProperty
    /// holding the property name and the context it applies to.
    /// </summary>

    partial class CbScriptProperty
    {
        /// <summary>
        /// Only subclasses can mark a property deprecated.
        /// </summary>
        public bool isDeprecated { get; protected set; }

        /// <summary>
        /// Determines whether this property applies to a certain type of chart etc
        /// </summary>
        public CbScriptPropertyContext Context { get; set; }
        public CbScriptProperty(string pname, CbScriptPropertyContext context)
        {
            this.propertyName = pname;
            this.Context = context;
        }
        /// <summary>
        /// Without a context the property applies to charts.
        /// </summary>
        public CbScriptProperty(string pname) : this(pname, CbScriptPropertyContext.Chart)
        {
        }


        /// <summary>
        /// This is the name looked up by reflection on the target object; it must match a public
        /// property exactly.
        /// </summary>
        protected string propertyName = "";
    }
}
