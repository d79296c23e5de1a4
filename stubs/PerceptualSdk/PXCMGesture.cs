// Stand-in for Intel's Perceptual Computing SDK: the gesture module, fed by UtilMPipeline's frames.
public class PXCMGesture
{
    public struct Gesture
    {
        public enum Label
        {
            LABEL_NAV_SWIPE_LEFT,
            LABEL_NAV_SWIPE_RIGHT,
            LABEL_HAND_WAVE,
            LABEL_POSE_THUMB_UP,
            LABEL_POSE_THUMB_DOWN
        }

        public bool active;
        public Label label;
    }

    public struct GeoNode
    {
        public enum Label
        {
            LABEL_BODY_HAND_PRIMARY
        }

        public struct Point
        {
            public float x, y;
        }

        public Point positionImage;
    }

    internal bool handSeen;
    internal GeoNode hand;

    /// <summary>
    /// Ignores set and label, unlike the SDK, which returns the node that label names.
    /// </summary>
    public pxcmStatus QueryNodeData(int set, GeoNode.Label label, out GeoNode data)
    {
        data = hand;
        return handSeen ? pxcmStatus.PXCM_STATUS_NO_ERROR : pxcmStatus.PXCM_STATUS_ITEM_UNAVAILABLE;
    }
}
