/*
 * An empty MvvmLight message type that carries no data of its own.
 */
using GalaSoft.MvvmLight.Messaging;

namespace Jallalin.ZalnoZa.Gui.Messages
{
    public class RibbonHelpButtonMessage : MessageBase
    {
    }
}
