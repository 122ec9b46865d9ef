using System;
using Types = GooglePlayGames.Native.Cwrapper.Types;

namespace GooglePlayGames.BasicApi.Video
{
    /// Provides access to video capabilities available for the player.
    /// 
    ///             This is the main interface for the Games Video API. This interface provides
    ///             methods checking video capabilities, changing video settings, getting the
    ///             current state of the video recorder and setting up a listener for recording
    ///             overlay changes.
    public interface IVideoClient
    {
        /// Retrieves the video capabilities object. The callback with this request will be
        ///             called with two arguments, a ResponseStatus object indicating whether or not
        ///             the task succeeded and the video capabilities object containing the
        ///             information if the request succeeded.
        void GetCaptureCapabilities(Action<ResponseStatus, VideoCapabilities> callback);

        /// Shows the video capture overlay.
        void ShowCaptureOverlay();

        /// Retrieves the state of the video capture overlay if it is showing. This will
        ///             return the VideoCaptureState with isOverlayShown set to false if the overlay
        ///             is not showing.
        /// 
        ///             The callback with this request will be called with two arguments, a
        ///             ResponseStatus object indicating whether or not the task succeeded and the
        ///             VideoCaptureState object containing the information if the request succeeded.
        void GetCaptureState(Action<ResponseStatus, VideoCaptureState> callback);

        /// Checks if the specified capture mode is available. When the callback is called
        ///             with ResponseStatus SUCCESS, then this function will also return the boolean
        ///             argument being true if any of a few conditions are met:
        ///             
        ///              - There is no current recording session and video capabilities permit
        ///                  recording using the specified capture mode.
        ///              - There is a current recording session in progress, which was started using
        ///                  the specified capture mode, regardless of whether or not the recording is
        ///                  currently active or paused.
        void IsCaptureAvailable(VideoCaptureMode captureMode, Action<ResponseStatus, bool> callback);

        /// Checks if video capture is supported on this device. This is a synchronous
        ///             function call.
        bool IsCaptureSupported();

        /// This method registers a listener to get notified with a new state when the video
        ///             capture overlay visibility changes.
        /// <param name="listener"> The listener getting the notification. </param>
        void RegisterCaptureOverlayStateChangedListener(CaptureOverlayStateListener listener);

        /// This method unregisters the listener that was registered to get notified with a
        ///             new state when the video capture overlay visibility changes.
        void UnregisterCaptureOverlayStateChangedListener();
    }
}
