/*
 * Shows one system message and tracks whether its "do not show again" box is ticked;
 * SystemMessageForm reads that flag and AssociatedMessage when it closes.
 */
using System.Windows.Forms;
using Jallalin.ZalnoZa.Properties;
using WelleLia.CubeBrowser.Package;

namespace Jallalin.ZalnoZa.Gui.Help
{
    public partial class SystemMessageScreen : UserControl
    {
        public bool SaveLastStstemMessageVersion { get; private set; }

        public SystemMessage AssociatedMessage
        {
            get;
        }

        public SystemMessageScreen()
        {
            InitializeComponent();
        }


        public SystemMessageScreen(SystemMessage message)
        {
            InitializeComponent();
            AssociatedMessage = message;

            // Best guess approach to handle rtf 

            if (message.Text.StartsWith(@"{\rtf"))
            {
                // A message starting with the RTF header is loaded as formatted rich text;
                // anything else is shown as plain text.
                rtMessageContent.Rtf = AssociatedMessage.Text;
            }
            else
            {
                rtMessageContent.Text = AssociatedMessage.Text;
            }
        }

        private void cbStopThisMessage_CheckedChanged(object sender, System.EventArgs e)
        {
            // Unticking the box clears the flag again.
            SaveLastStstemMessageVersion = cbStopThisMessage.Checked;
        }

    }
}
