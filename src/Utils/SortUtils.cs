/*
 * Orders PointF values by Y first, X only breaking ties; the int-returning signature fits a
 * Comparison<PointF> such as List.Sort takes.
 */
namespace GameWizard.Utils
{
    using System.Drawing;

    public class SortUtils
    {
        public static int ComparePointFByYX(PointF p1, PointF p2)
        {
            if (p1.Y > p2.Y)
                return 1;
            if (p1.Y < p2.Y)
                return -1;
            if (p1.X > p2.X)
                return 1;
            if (p1.X < p2.X)
                return -1;
            return 0;
        }
    }
}
