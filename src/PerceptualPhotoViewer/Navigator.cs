/*
 * Builds on the pipeline base class: it turns on gesture and voice recognition and turns the base
 * class's callbacks into two plain events. One event carries a gesture label and the other the
 * dictated text. Both are raised on whichever thread runs the frame loop, and a disconnect flag
 * keeps the disconnect message from repeating.
 */
using System;


namespace PerceptualPhotoViewer
{
    class Navigator : UtilMPipeline
    {
        /// <summary>
        /// Incremented once per OnNewFrame call.
        /// </summary>
        protected int nframes;
        /// <summary>
        /// True from a disconnect until the next reconnect, so OnDisconnect prints its message once
        /// per loss.
        /// </summary>
        protected bool device_lost;

        #region Methods

        public Navigator()
            : base()
        {
            // Both recognizers are enabled here, before MainWindow calls LoopFrames.
            EnableGesture();
            EnableVoiceRecognition();
            nframes = 0;
            device_lost = false;
        }

        #endregion Methods

        #region Events Delegates

        public delegate void ApplicationGestureAlert(PXCMGesture.Gesture.Label label);
        public event ApplicationGestureAlert ApplicationGestureAlertEvent;
        
        public delegate void ApplicationVoiceRecognize(string command);
        public event ApplicationVoiceRecognize ApplicationVoiceOnRecognized;

        #endregion Events Delegates

        #region Overriden Methods
        /// <summary>
        /// Forwards only active gestures with the labels swipe left, swipe right, wave, thumb up
        /// and thumb down. Other labels, inactive gestures and calls with no subscriber are
        /// dropped.
        /// </summary>
        public override void OnGesture(ref PXCMGesture.Gesture data)
        {
            if (data.active)
            {
                if (ApplicationGestureAlertEvent != null)
                {
                    if (data.label == PXCMGesture.Gesture.Label.LABEL_NAV_SWIPE_LEFT)
                    {
                        this.ApplicationGestureAlertEvent.Invoke(PXCMGesture.Gesture.Label.LABEL_NAV_SWIPE_LEFT);
                    }
                    else if (data.label == PXCMGesture.Gesture.Label.LABEL_NAV_SWIPE_RIGHT)
                    {
                        this.ApplicationGestureAlertEvent.Invoke(PXCMGesture.Gesture.Label.LABEL_NAV_SWIPE_RIGHT);
                    }
                    else if (data.label == PXCMGesture.Gesture.Label.LABEL_HAND_WAVE)
                    {
                        this.ApplicationGestureAlertEvent.Invoke(PXCMGesture.Gesture.Label.LABEL_HAND_WAVE);
                    }
                    else if (data.label == PXCMGesture.Gesture.Label.LABEL_POSE_THUMB_UP)
                    {
                        this.ApplicationGestureAlertEvent.Invoke(PXCMGesture.Gesture.Label.LABEL_POSE_THUMB_UP);
                    }
                    else if (data.label == PXCMGesture.Gesture.Label.LABEL_POSE_THUMB_DOWN)
                    {
                        this.ApplicationGestureAlertEvent.Invoke(PXCMGesture.Gesture.Label.LABEL_POSE_THUMB_DOWN);
                    }
                }
            }
        }

        /// <summary>
        /// Passes the dictation text to subscribers unchanged; MainWindow does the lowercasing and
        /// matching.
        /// </summary>
        public override void OnRecognized(ref PXCMVoiceRecognition.Recognition data)
        {
            if (ApplicationVoiceOnRecognized != null)
            {
                ApplicationVoiceOnRecognized(data.dictation);
            }
        }

        public override bool OnDisconnect()
        {
            if (!device_lost)
                System.Console.WriteLine("Device disconnected");
            device_lost = true;
            return base.OnDisconnect();
        }
        /// <summary>
        /// Clears the flag so the next disconnect prints its message again.
        /// </summary>
        public override void OnReconnect()
        {
            System.Console.WriteLine("Device reconnected");
            device_lost = false;
        }
        /// <summary>
        /// Looks up the primary hand node at index 0 and, when the status is at or above
        /// PXCM_STATUS_NO_ERROR, writes its image position to the console. It returns true for
        /// every frame.
        /// </summary>
        public override bool OnNewFrame()
        {
            PXCMGesture gesture = QueryGesture();
            PXCMGesture.GeoNode ndata;
            pxcmStatus sts = gesture.QueryNodeData(0, PXCMGesture.GeoNode.Label.LABEL_BODY_HAND_PRIMARY, out ndata);
            if (sts >= pxcmStatus.PXCM_STATUS_NO_ERROR)
                System.Console.WriteLine("node HAND_MIDDLE ({0},{1})", ndata.positionImage.x, ndata.positionImage.y);

            nframes++;
            return true;
        }
        #endregion Overriden Methods
    }
}
