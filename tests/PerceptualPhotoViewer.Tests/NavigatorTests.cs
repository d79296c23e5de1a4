/*
 * Tests Navigator by scripting camera frames as lines of standard input. Run hooks two lists to
 * the navigator's gesture and voice events, points Console.In at the script and runs LoopFrames,
 * which returns when the script runs out. Each fact then compares the collected labels, words or
 * captured console output with the expected sequence.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Xunit;

namespace PerceptualPhotoViewer.Tests
{
    public class NavigatorTests
    {
        static void Run(string frames, List<PXCMGesture.Gesture.Label> gestures, List<string> words)
        {
            Navigator navigator = new Navigator();
            navigator.ApplicationGestureAlertEvent += label => gestures.Add(label);
            navigator.ApplicationVoiceOnRecognized += command => words.Add(command);
            Console.SetIn(new StringReader(frames));
            navigator.LoopFrames();
        }

        [Fact]
        public void GesturesReachTheWindowInOrder()
        {
            List<PXCMGesture.Gesture.Label> gestures = new List<PXCMGesture.Gesture.Label>();
            Run("LABEL_NAV_SWIPE_RIGHT\nLABEL_NAV_SWIPE_LEFT\nLABEL_POSE_THUMB_UP\nLABEL_POSE_THUMB_DOWN\n", gestures, new List<string>());
            Assert.Equal(new List<PXCMGesture.Gesture.Label> { PXCMGesture.Gesture.Label.LABEL_NAV_SWIPE_RIGHT, PXCMGesture.Gesture.Label.LABEL_NAV_SWIPE_LEFT,
                PXCMGesture.Gesture.Label.LABEL_POSE_THUMB_UP, PXCMGesture.Gesture.Label.LABEL_POSE_THUMB_DOWN }, gestures);
            gestures.Clear();
            // A blank line is a frame with no gesture or words, so only OnNewFrame runs for it;
            // the swipe arriving after 60000 of them shows the loop kept going.
            Run(new string('\n', 60000) + "LABEL_NAV_SWIPE_LEFT\n", gestures, new List<string>());
            Assert.Equal(new List<PXCMGesture.Gesture.Label> { PXCMGesture.Gesture.Label.LABEL_NAV_SWIPE_LEFT }, gestures);
        }

        [Fact]
        public void WordsHeardReachTheWindow()
        {
            List<string> words = new List<string>();
            // None of these lines is a gesture name, a hand line or a disconnect, so each becomes
            // dictation, and "hello there" arrives whole.
            Run("next\nprevious\nplay\npause\nhello there\n", new List<PXCMGesture.Gesture.Label>(), words);
            Assert.Equal(new[] { "next", "previous", "play", "pause", "hello there" }, words);
        }

        [Fact]
        public void CameraStatusIsPrinted()
        {
            StringWriter output = new StringWriter();
            // Console.Out is swapped back in the finally block, even if Run throws.
            TextWriter console = Console.Out;
            Console.SetOut(output);
            try
            {
                // The test expects the second disconnect to print nothing, and the reconnect frame
                // to print the hand again at 120,80.
                Run("hand 120 80\ndisconnect\ndisconnect\nreconnect\n", new List<PXCMGesture.Gesture.Label>(), new List<string>());
            }
            finally
            {
                Console.SetOut(console);
            }
            Assert.Equal(new[] { "node HAND_MIDDLE (120,80)", "Device disconnected", "Device reconnected", "node HAND_MIDDLE (120,80)" },
                output.ToString().Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries));
        }
    }
}
