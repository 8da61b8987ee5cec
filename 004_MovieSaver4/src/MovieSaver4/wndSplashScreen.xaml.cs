/*
 * Splash window whose image is set in code from a resource embedded in the MovieSaver4 assembly.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace MovieSaver4
{
    public partial class wndSplashScreen : Window
    {
        public wndSplashScreen()
        {
            InitializeComponent();

            // This must follow InitializeComponent, which creates imgSplash.
            this.imgSplash.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("pack://application:,,,/MovieSaver4;component/Images/movie_saver_4_min.PNG"));
  
        }

    }
}
