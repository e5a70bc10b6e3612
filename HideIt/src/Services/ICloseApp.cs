/*
 * Single-method contract for closing the app from shared code.
 */
namespace HideIt.Services
{
    public interface ICloseApp
    {
        void CloseApp();
    }
}
