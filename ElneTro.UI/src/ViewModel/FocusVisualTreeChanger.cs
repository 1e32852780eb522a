/*
 * Attached boolean that, when set to true on an element, clears the focus visual style of that
 * element and, through inheritance, of its descendants.
 */
using System.Windows;

namespace ElneTro.UI.ViewModel
{
    public static class FocusVisualTreeChanger
    {
        /// <summary>
        /// Inherits makes a value set on a container flow down the tree, so each descendant runs
        /// the callback too.
        /// </summary>
        public static readonly DependencyProperty IsChangedProperty = DependencyProperty.RegisterAttached("IsChanged", typeof(bool), typeof(FocusVisualTreeChanger), new FrameworkPropertyMetadata(defaultValue: false, flags: FrameworkPropertyMetadataOptions.Inherits, propertyChangedCallback: IsChangedCallback));

        public static bool GetIsChanged(DependencyObject obj)
        {
            return (bool)obj.GetValue(IsChangedProperty);
        }

        public static void SetIsChanged(DependencyObject obj, bool value)
        {
            obj.SetValue(IsChangedProperty, value);
        }

        private static void IsChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Only true acts; setting false afterwards does not restore the cleared style.
            if (true.Equals(e.NewValue))
            {
                if (d is FrameworkContentElement frameworkContentElement)
                {
                    frameworkContentElement.FocusVisualStyle = null;
                }
                else if (d is FrameworkElement frameworkElement)
                {
                    frameworkElement.FocusVisualStyle = null;
                }
            }
        }
    }
}
