/*
 * Android-side IFingerprintManager; neither it nor the interface declares any members.
 */
using HideIt.Services;

namespace HideIt.Droid.MyFingerPrint
{
    public class MyFingerPrintManager : IFingerprintManager
    {
    }
}
