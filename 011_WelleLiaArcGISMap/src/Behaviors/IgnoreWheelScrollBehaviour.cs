/*
 * Attaches to a WPF element and swallows its tunnelling PreviewMouseWheel event. It then raises a
 * new bubbling MouseWheel event with the same device, timestamp and delta on that element, so the
 * wheel input goes past the element's descendants to its ancestors.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Interactivity;

namespace WelleLia.ArcGISMap.Behaviors
{
    public sealed class IgnoreWheelScrollBehaviour : Behavior<UIElement>
    {
        protected override void OnAttached()
        {
            base.OnAttached();
            AssociatedObject.PreviewMouseWheel += AssociatedObject_PreviewMouseWheel;
        }

        protected override void OnDetaching()
        {
            // Unsubscribes before base.OnDetaching, while AssociatedObject is still set.
            AssociatedObject.PreviewMouseWheel -= AssociatedObject_PreviewMouseWheel;
            base.OnDetaching();
        }

        private void AssociatedObject_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // Marking the preview handled keeps the wheel from reaching the element's descendants.
            e.Handled = true;

            var scrollEvent = new MouseWheelEventArgs(e.MouseDevice, e.Timestamp, e.Delta)
            {
                RoutedEvent = UIElement.MouseWheelEvent
            };
            // The copy starts at the associated element itself, so only that element and its
            // ancestors see it.
            AssociatedObject.RaiseEvent(scrollEvent);
        }
    }
}
