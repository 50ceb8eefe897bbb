/*
 * Callback signature for painting that passes the sender and the Graphics surface to draw on.
 */
using System.Drawing;
namespace GameWizard.SpriteUI{
    public delegate void PaintEvent(object o, Graphics g);
}
