/*
 * Hosts the management screens in ManagementFrame and loads the logo from the shared folder. The
 * starting page depends on CS_TYPE and the debug flag. Each menu button replaces the frame content
 * with a newly built page, so the previous page's state is discarded. The header drags the window
 * only when DRAGANDDROP is "1".
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using ElneTro.Common;
using ElneTro.UI.View.Display.Landscape.Management.ViewCategory;
using ElneTro.UI.View.Display.Landscape.Management.ViewProduct;

namespace ElneTro.UI.View.Display.Landscape.Management
{
    /// <summary>
    /// Logique d'interaction pour WindowManagement.xaml
    /// </summary>
    public partial class WindowManagement : Window
    {
        private readonly Param _param;
        private readonly LocalConfig _config;
        public WindowManagement()
        {
            InitializeComponent();

            _param = Param.Instance;
            _config = LocalConfig.Instance;

            // For a root of C:\Shared this gives C:\Shared\img\, and the logo URI becomes
            // C:\Shared\img\logo.png; a relative root makes the Uri constructor throw.
            var imagePath = _config.SharedFolderRoot + @"\img\";

            imgLogo.Source = new BitmapImage(new Uri(string.Format("{0}logo.png", imagePath)));

            // KEZIAII outside debug mode hides the category and product menus and opens on
            // parameters; debug mode restores the full menu.
            if (_param.CS_TYPE == "KEZIAII" && !_config.Debug)
            {
                btnMenuCategory.Visibility = Visibility.Collapsed;
                btnMenuProduct.Visibility = Visibility.Collapsed;

                ManagementFrame.Content = new ViewParam.PageParam();
            }
            else
            {
                ManagementFrame.Content = new ViewProduct.PageProduct();
            }
        }

        private void BtnCategory_Click(object sender, RoutedEventArgs e)
        {
            ManagementFrame.Content = new PageCategory();
        }

        private void BtnProduct_Click(object sender, RoutedEventArgs e)
        {
            ManagementFrame.Content = new PageProduct();
        }

        private void BtnParam_Click(object sender, RoutedEventArgs e)
        {
            ManagementFrame.Content = new ViewParam.PageParam();
        }

        private void BtnClose_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void Header_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove throws unless the left button is currently pressed, which is why both
            // button checks precede it.
            if (_param.DRAGANDDROP == "1" && e.ChangedButton == MouseButton.Left && e.LeftButton == MouseButtonState.Pressed)
            {
                DragMove();
            } 
        }
    }
}
