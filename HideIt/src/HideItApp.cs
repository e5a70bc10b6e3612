/*
 * Xamarin.Forms application that opens on AboutPage inside a NavigationPage.
 */
using HideIt.Views;
using Xamarin.Forms;

namespace HideIt
{
    public class HideItApp : Application
    {
        public HideItApp()
        {
            MainPage = new NavigationPage(new AboutPage());
        }
    }
}
