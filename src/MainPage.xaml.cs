/*
 * Builds a playlist of video items with chapter marks and shows it in a Telerik RadMediaPlayer.
 * The player's ItemsSource is bound to an observable collection, so GetItems and the button
 * handler only need to add items to it. Every title is numbered from one shared counter, which
 * keeps numbers unique across both paths. MediaItem and Chapter are plain property holders with no
 * change notification.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Telerik.Windows.Controls;

namespace MP_SL
{
    public partial class MainPage : UserControl
    {
        /// <summary>
        /// The binding source of the player, so each Add below raises a collection change that the
        /// player sees.
        /// </summary>
        ObservableCollection<MediaItem> items = new ObservableCollection<MediaItem>();
        /// <summary>
        /// The next number to put in a title. It is post-incremented once per created item.
        /// </summary>
        int index = 1;
        public MainPage()
        {
            InitializeComponent();
            // The binding has a Source and no Path, so the collection itself becomes the player's
            // items source.
            player.SetBinding(RadMediaPlayer.ItemsSourceProperty, new System.Windows.Data.Binding { Source = items });
            GetItems();
        }

        /// <summary>
        /// Appends eight items to the collection without clearing it. A second call would add eight
        /// more, with numbers continuing from the counter. Odd-numbered items use UniformToFill
        /// stretch, a width of 200 and chapters at 5 and 15 seconds. Even-numbered items use no
        /// stretch, a NaN width and chapters at 3 and 20 seconds.
        /// </summary>
        public void GetItems()
        {
            // The counter starts at 1, so titles run Wildlife 1 through Wildlife 8, in creation
            // order.
            MediaItem item1 = new MediaItem
            {
                Source = "http://localhost:20536/Wildlife.wmv",
                Title = String.Format("Wildlife {0}", index++), VideoStretch = System.Windows.Media.Stretch.UniformToFill, VideoWidth = 200,
                Chapters = new List<Chapter>(){new Chapter{ Title="Bears", Position=TimeSpan.FromSeconds(5)},
                    new Chapter{ Title="Pinguins", Position=TimeSpan.FromSeconds(15)}}
            };
            // NaN is the Silverlight layout value meaning no explicit size.
            MediaItem item2 = new MediaItem
            {
                Source = "http://localhost:20536/Wildlife.wmv",
                Title = String.Format("Wildlife {0}", index++), VideoWidth = Double.NaN, VideoStretch = System.Windows.Media.Stretch.None,
                Chapters = new List<Chapter>(){new Chapter{ Title="Pigs", Position=TimeSpan.FromSeconds(3)},
                    new Chapter{ Title="Pigens", Position=TimeSpan.FromSeconds(20)}}
            };
            MediaItem item3 = new MediaItem
            {
                Source = "http://localhost:20536/Wildlife.wmv",
                Title = String.Format("Wildlife {0}", index++), VideoStretch = System.Windows.Media.Stretch.UniformToFill, VideoWidth=200,
                Chapters = new List<Chapter>(){new Chapter{ Title="Bears", Position=TimeSpan.FromSeconds(5)},
                    new Chapter{ Title="Pinguins", Position=TimeSpan.FromSeconds(15)}}
            };
            MediaItem item4 = new MediaItem
            {
                Source = "http://localhost:20536/Wildlife.wmv",
                Title = String.Format("Wildlife {0}", index++), VideoWidth = Double.NaN, VideoStretch = System.Windows.Media.Stretch.None,
                Chapters = new List<Chapter>(){new Chapter{ Title="Pigs", Position=TimeSpan.FromSeconds(3)},
                    new Chapter{ Title="Pigens", Position=TimeSpan.FromSeconds(20)}}
            };
            MediaItem item5 = new MediaItem
            {
                Source = "http://localhost:20536/Wildlife.wmv",
                Title = String.Format("Wildlife {0}", index++), VideoStretch = System.Windows.Media.Stretch.UniformToFill, VideoWidth=200,
                Chapters = new List<Chapter>(){new Chapter{ Title="Bears", Position=TimeSpan.FromSeconds(5)},
                    new Chapter{ Title="Pinguins", Position=TimeSpan.FromSeconds(15)}}
            };
            MediaItem item6 = new MediaItem
            {
                Source = "http://localhost:20536/Wildlife.wmv",
                Title = String.Format("Wildlife {0}", index++), VideoWidth = Double.NaN, VideoStretch = System.Windows.Media.Stretch.None,
                Chapters = new List<Chapter>(){new Chapter{ Title="Pigs", Position=TimeSpan.FromSeconds(3)},
                    new Chapter{ Title="Pigens", Position=TimeSpan.FromSeconds(20)}}
            };
            MediaItem item7 = new MediaItem
            {
                Source = "http://localhost:20536/Wildlife.wmv",
                Title = String.Format("Wildlife {0}", index++), VideoStretch = System.Windows.Media.Stretch.UniformToFill, VideoWidth=200,
                Chapters = new List<Chapter>(){new Chapter{ Title="Bears", Position=TimeSpan.FromSeconds(5)},
                    new Chapter{ Title="Pinguins", Position=TimeSpan.FromSeconds(15)}}
            };
            MediaItem item8 = new MediaItem
            {
                Source = "http://localhost:20536/Wildlife.wmv",
                Title = String.Format("Wildlife {0}", index++), VideoWidth = Double.NaN, VideoStretch = System.Windows.Media.Stretch.None,
                Chapters = new List<Chapter>(){new Chapter{ Title="Pigs", Position=TimeSpan.FromSeconds(3)},
                    new Chapter{ Title="Pigens", Position=TimeSpan.FromSeconds(20)}}
            };
            // The order of these Add calls is the playlist order.
            items.Add(item1);
            items.Add(item2);
            items.Add(item3);
            items.Add(item4);
            items.Add(item5);
            items.Add(item6);
            items.Add(item7);
            items.Add(item8);
        }

        /// <summary>
        /// Sets the host's full-screen state to the player's on each player notification, so the
        /// two stay in step even after the host leaves full screen on its own (the Escape key).
        /// </summary>
        private void player_FullScreenChanged(object sender, EventArgs e)
        {
            Application.Current.Host.Content.IsFullScreen = player.IsFullScreen;
        }

        /// <summary>
        /// Appends one item that uses the odd-numbered layout. Because GetItems has already run,
        /// the first click produces Wildlife 9, the next Wildlife 10, and so on.
        /// </summary>
        private void RadButton_Click(object sender, RoutedEventArgs e)
        {
            MediaItem item = new MediaItem
            {
                Source = "http://localhost:20536/Wildlife.wmv",
                Title = String.Format("Wildlife {0}", index++), VideoStretch = System.Windows.Media.Stretch.UniformToFill, VideoWidth = 200,
                Chapters = new List<Chapter>(){new Chapter{ Title="Bears", Position=TimeSpan.FromSeconds(5)},
                    new Chapter{ Title="Pinguins", Position=TimeSpan.FromSeconds(15)}}
            };
            items.Add(item);
        }
    }

    /// <summary>
    /// Properties have no change notification, so setting one after the item has been added will
    /// not refresh any UI bound to it. Only adding or removing the item is signalled.
    /// </summary>
    public class MediaItem
    {
        private Stretch _VideoStretch;

        /// <summary>
        /// Values are passed straight through, with no checking.
        /// </summary>
        public Stretch VideoStretch
        {
            get { return _VideoStretch; }
            set { _VideoStretch = value; }
        }

        private double _VideoWidth;
        public double VideoWidth
        {
            get { return _VideoWidth; }
            set { _VideoWidth = value; }
        }

        private string _Source;

        public string Source
        {
            get { return _Source; }
            set { _Source = value; }
        }

        private string _Title;

        public string Title
        {
            get { return _Title; }
            set { _Title = value; }
        }

        /// <summary>
        /// A plain List, so chapters added to or removed from it after binding raise no
        /// notification. It stays null unless it is assigned.
        /// </summary>
        private List<Chapter> _Chapters;

        public List<Chapter> Chapters
        {
            get { return _Chapters; }
            set { _Chapters = value; }
        }


    }

    /// <summary>
    /// A named mark within a media item. Position is the offset from the start of the media; for
    /// example, TimeSpan.FromSeconds(15) is 00:00:15.
    /// </summary>
    public class Chapter
    {
        private string _Title;

        public string Title
        {
            get { return _Title; }
            set { _Title = value; }
        }
        private TimeSpan _Position;

        public TimeSpan Position
        {
            get { return _Position; }
            set { _Position = value; }
        }


    }

}
