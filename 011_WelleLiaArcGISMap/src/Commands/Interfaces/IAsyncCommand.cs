/*
 * Extends ICommand with an awaitable execution that takes the same command parameter.
 */
using System.Windows.Input;

namespace WelleLia.ArcGISMap.Commands.Interfaces
{
    public interface IAsyncCommand : ICommand
    {
        System.Threading.Tasks.Task ExecuteAsync(object parameter);
    }
}
