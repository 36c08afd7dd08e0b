// What Silverlight's XAML build step would generate from MainPage.xaml.
using System;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace MP_SL
{
    public partial class MainPage
    {
        internal Grid LayoutRoot;
        internal TextBlock VirtuosoVideo;
        internal RadMediaPlayer player;

        public void InitializeComponent()
        {
            Application.LoadComponent(this, new Uri("/MP_SL;component/MainPage.xaml", UriKind.Relative));
            LayoutRoot = (Grid)FindName("LayoutRoot");
            VirtuosoVideo = (TextBlock)FindName("VirtuosoVideo");
            player = (RadMediaPlayer)FindName("player");
        }
    }
}
