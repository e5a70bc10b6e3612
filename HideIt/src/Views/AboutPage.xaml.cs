/*
 * Xamarin.Forms page whose constructor builds its interface from the paired XAML.
 */
using System.ComponentModel;
using Xamarin.Forms;

namespace HideIt.Views
{
    [DesignTimeVisible(false)]
    public partial class AboutPage : ContentPage
    {
        public AboutPage()
        {
            // Must run first; named XAML elements are unset before this call.
            InitializeComponent();
        }
    }
}
