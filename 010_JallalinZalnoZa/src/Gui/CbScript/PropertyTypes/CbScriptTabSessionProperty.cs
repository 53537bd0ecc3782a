/*
 * Binds a general-context CbScript property name to a member of the tab's session object, reading
 * and writing it through the inherited ReadValue and WriteValue helpers.
 */
using Jallalin.ZalnoZa.Gui.TabElements;

namespace Jallalin.ZalnoZa.Gui.CbScript.PropertyTypes
{
    /// <summary>
    /// Defines the CbScript property for Tab session object
    /// </summary>
    class CbScriptTabSessionProperty : CbScriptProperty
    {
        public CbScriptTabSessionProperty(string pname) : base(pname, CbScriptPropertyContext.General)
        { }

        internal override string ReadProperty(TabBase tab)
        {
            return ReadValue(tab.Session);
        }

        internal override void WriteProperty(string value, Tab tab)
        {
            WriteValue(tab.Session, value);
        }
    }
}
