namespace Jallalin.ZalnoZa.Gui.DropDownElements
{
    /// <summary>
    /// The owner of an open DropDownForm (a ribbon button). DropDownClosing may cancel the close;
    /// DropDownClosed is called once the form has been hidden.
    /// </summary>
    internal interface DropDownParent
    {
        void DropDownClosing(ref bool cancelCloseOperation);

        void DropDownClosed();
    }
}
