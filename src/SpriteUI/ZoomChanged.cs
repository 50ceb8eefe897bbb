/*
 * Callback signature carrying the sender and the zoom factor as a float.
 */
namespace GameWizard.SpriteUI{
    public delegate void ZoomChanged(object o, float zoom);
}
