/*
 * Mutable float point that converts to and from System.Drawing points; AsPoint truncates each
 * coordinate toward zero, so (1.9, -1.9) becomes (1, -1).
 */
using System.Drawing;

namespace GameWizard.Utils
{
    public struct Point2f
    {
        public float X;
        public float Y;
        public Point2f(float x, float y)
        {
            X = x;
            Y = y;
        }
        public Point2f(PointF p)
        {
            X = p.X;
            Y = p.Y;
        }
        public Point AsPoint() {
            return new Point((int)X, (int)Y);
        }
        public PointF AsPointF() {
            return new PointF(X, Y);
        }
    }
}
