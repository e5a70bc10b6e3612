/*
 * View model whose only member is the fixed page title "About".
 */
namespace HideIt.ViewModels
{
    public class AboutViewModel
    {
        public string Title { get; } = "About";
    }
}
