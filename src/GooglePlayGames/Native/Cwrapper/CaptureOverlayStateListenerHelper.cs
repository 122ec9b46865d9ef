/*
 * Declares entry points in the native gpg library for a capture-overlay state listener helper. The
 * handle returned by Construct is passed as self to the callback setter and later to Dispose. The
 * callback receives the overlay state plus the IntPtr argument given at registration.
 */
using System;
using System.Runtime.InteropServices;
using C = GooglePlayGames.Native.Cwrapper.CaptureOverlayStateListenerHelper;
using Types = GooglePlayGames.Native.Cwrapper.Types;

namespace GooglePlayGames.Native.Cwrapper
{
    internal static class CaptureOverlayStateListenerHelper
    {
        [DllImport("gpg")]
        internal static extern void CaptureOverlayStateListenerHelper_SetOnCaptureOverlayStateChangedCallback (HandleRef self, OnCaptureOverlayStateChangedCallback callback, IntPtr callback_arg);

        [DllImport("gpg")]
        internal static extern IntPtr CaptureOverlayStateListenerHelper_Construct ();

        [DllImport("gpg")]
        internal static extern void CaptureOverlayStateListenerHelper_Dispose (HandleRef self);

        internal delegate void OnCaptureOverlayStateChangedCallback (Types.VideoCaptureOverlayState arg0, IntPtr arg1);
    }
}
