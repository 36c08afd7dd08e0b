// What Silverlight's XAML build step would generate from App.xaml.
using System;
using System.Windows;

namespace MP_SL
{
    public partial class App
    {
        public void InitializeComponent()
        {
            Application.LoadComponent(this, new Uri("/MP_SL;component/App.xaml", UriKind.Relative));
        }
    }
}
