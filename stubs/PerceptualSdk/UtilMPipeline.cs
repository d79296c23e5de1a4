// Stand-in for Intel's Perceptual Computing SDK: the camera pipeline. The camera's frames are
// the lines of standard input, one a frame: a gesture label's name is that gesture seen,
// "hand X Y" puts the primary hand at X,Y, "disconnect" / "reconnect" lose / bring back the
// camera, and any other non-empty line is words heard.
using System;
using System.Globalization;

public class UtilMPipeline : IDisposable
{
    bool gestureEnabled, voiceEnabled;
    PXCMGesture gesture = new PXCMGesture();

    public void EnableGesture() { gestureEnabled = true; }
    public void EnableVoiceRecognition() { voiceEnabled = true; }
    public PXCMGesture QueryGesture() { return gesture; }

    public virtual void OnGesture(ref PXCMGesture.Gesture data) { }
    public virtual void OnRecognized(ref PXCMVoiceRecognition.Recognition data) { }
    public virtual bool OnNewFrame() { return true; }
    public virtual bool OnDisconnect() { return true; }
    public virtual void OnReconnect() { }

    public bool LoopFrames()
    {
        string line;
        // handSeen is never cleared here, so one "hand" line keeps the hand reported on every
        // later frame.
        while ((line = Console.In.ReadLine()) != null)
        {
            line = line.Trim();
            string[] words = line.Split(' ');
            float x, y;
            if (line == "disconnect")
            {
                if (!OnDisconnect()) return false;
                continue;
            }
            if (line == "reconnect")
            {
                OnReconnect();
            }
            else if (Enum.IsDefined(typeof(PXCMGesture.Gesture.Label), line))
            {
                PXCMGesture.Gesture data = new PXCMGesture.Gesture { active = true, label = (PXCMGesture.Gesture.Label)Enum.Parse(typeof(PXCMGesture.Gesture.Label), line) };
                if (gestureEnabled) OnGesture(ref data);
            }
            else if (words.Length == 3 && words[0] == "hand" && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out x) && float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out y))
            {
                gesture.hand.positionImage.x = x;
                gesture.hand.positionImage.y = y;
                gesture.handSeen = true;
            }
            else if (line.Length > 0)
            {
                PXCMVoiceRecognition.Recognition data = new PXCMVoiceRecognition.Recognition { dictation = line };
                if (voiceEnabled) OnRecognized(ref data);
            }
            if (!OnNewFrame()) break;
        }
        return true;
    }

    public void Dispose() { }
}
