// Stand-in for Telerik's Silverlight controls, which no registry serves: only what MP_SL's page uses.
// Nothing is drawn and no media is played.
using System;
using System.Collections;
using System.Windows;

namespace Telerik.Windows.Controls
{
    public class RadMediaPlayer : FrameworkElement
    {
        public static readonly DependencyProperty ItemsSourceProperty = new DependencyProperty();

        private bool _IsFullScreen;

        public event EventHandler FullScreenChanged;

        public IEnumerable ItemsSource
        {
            get { return (IEnumerable)GetValue(ItemsSourceProperty); }
        }

        /// <summary>
        /// What the player's full-screen button sets; each change raises FullScreenChanged.
        /// </summary>
        public bool IsFullScreen
        {
            get { return _IsFullScreen; }
            set
            {
                if (_IsFullScreen != value)
                {
                    _IsFullScreen = value;
                    FullScreenChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }
    }

    public class RadButton : FrameworkElement
    {
        public object Content { get; set; }

        public event EventHandler<RoutedEventArgs> Click;

        /// <summary>
        /// What a user's click does: raises Click.
        /// </summary>
        public void Press()
        {
            Click?.Invoke(this, new RoutedEventArgs());
        }
    }
}
