// Stand-in for Intel's Perceptual Computing SDK: the status that its calls return.
public enum pxcmStatus
{
    PXCM_STATUS_ITEM_UNAVAILABLE = -1,
    PXCM_STATUS_NO_ERROR = 0
}
