/*
 * Callback signature carrying the sender and the x and y scroll offsets.
 */
namespace GameWizard.SpriteUI{
    public delegate void ScrollOffsetsChanged(object o, int x, int y);
}
