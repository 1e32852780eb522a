/*
 * Defines an inheritable attached boolean that, once true on an element, clears the focus visual
 * style of that element and, through WPF value inheritance, of its descendants. Its callback
 * reacts only to a new value of true.
 */
using System.Windows;

namespace ElneTro.UI.View.Front
{
    public static class FocusVisualTreeChanger
    {
        public static readonly DependencyProperty IsChangedProperty = DependencyProperty.RegisterAttached("IsChanged", typeof(bool), typeof(FocusVisualTreeChanger), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.Inherits, IsChangedCallback));

        public static bool GetIsChanged(DependencyObject obj)
        {
            return (bool)obj.GetValue(IsChangedProperty);
        }

        public static void SetIsChanged(DependencyObject obj, bool value)
        {
            obj.SetValue(IsChangedProperty, value);
        }

        /// <summary>
        /// A change to false clears nothing and restores nothing, so a removed style stays null;
        /// objects that are neither framework element kind are skipped.
        /// </summary>
        private static void IsChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (true.Equals(e.NewValue))
            {
                if (d is FrameworkContentElement)
                {
                    ((FrameworkContentElement)d).FocusVisualStyle = null;
                }
                else if (d is FrameworkElement)
                {
                    ((FrameworkElement)d).FocusVisualStyle = null;
                }
            }
        }
    }
}
