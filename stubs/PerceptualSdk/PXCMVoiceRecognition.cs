// Stand-in for Intel's Perceptual Computing SDK: the voice module's result.
public class PXCMVoiceRecognition
{
    public struct Recognition
    {
        public string dictation;
    }
}
