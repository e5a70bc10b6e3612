/*
 * Contract with no members, implemented on Android by MyFingerPrintManager.
 */
namespace HideIt.Services
{
    public interface IFingerprintManager
    {
    }
}
