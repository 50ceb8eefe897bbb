using System;
using System.Drawing;

namespace GameWizard.Utils
{
    /// <summary>
    /// Various math utilities.
    /// </summary>
    public class MathUtils
    {
        /// <summary>
        /// Decimal keeps the degree-to-radian product precise, and the result is rounded to double
        /// only once.
        /// </summary>
        public const decimal PI = 3.1415926535897932384626433833m;
        
        /// <summary>
        /// Converts a rectangle to the closest non-negative rectangle.
        /// </summary>
        /// <param name="r">Input rectangle.</param>
        /// <returns></returns>
        public static Rectangle NormalizeRectangle(Rectangle r) 
        {
            // A negative width means the rectangle extends left of X: X=10, Width=-4 becomes X=6,
            // Width=4, covering the same area.
            r.X = Math.Min(r.X, r.X + r.Width);
            r.Y = Math.Min(r.Y, r.Y + r.Height);
            r.Width = Math.Abs(r.Width);
            r.Height = Math.Abs(r.Height);
            return r;
        }

        /// <summary>
        /// Converts a rectangle to the closest non-negative rectangle.
        /// </summary>
        /// <param name="r">Input rectangle</param>
        /// <returns></returns>
        public static RectangleF NormalizeRectangle(RectangleF r) 
        {
            r.X = Math.Min(r.X, r.X + r.Width);
            r.Y = Math.Min(r.Y, r.Y + r.Height);
            r.Width = Math.Abs(r.Width);
            r.Height = Math.Abs(r.Height);
            return r;
        }

        /// <summary>
        /// Calculates the sine of an angle in degrees.
        /// </summary>
        /// <param name="angle">the angle to compute</param>
        /// <returns></returns>
        public static float Sin(float angle) 
        {
            // floating point errors. In reality sin(0) = 0, but the
            // method gives 1.5E-10, which - over many calculations - gives
            // very noticeable errors.
            if (angle == 0 || angle == 180) {
                return 0;
            } else if (angle == 90) {
                return 1;
            } else if (angle == 270) {
                return -1;
            } else if (angle == 30 || angle == 150) {
                return 0.5f;
            } else if (angle == 210 || angle == 330) {
                return -0.5f;
            }
            // Only the exact angles above are special-cased. Equivalents such as 360, -90 or 390
            // reach Math.Sin and carry its rounding error.
            double rad = (double)(PI * (decimal)angle / 180);
            return (float)Math.Sin(rad);
        }

        /// <summary>
        /// Calculates the sine of an angle in degrees.
        /// </summary>
        /// <param name="angle">the angle to compute</param>
        /// <returns></returns>
        public static double Sin(double angle) 
        {
            // floating point errors. In reality sin(0) = 0, but the
            // method gives 1.5E-10, which - over many calculations - gives
            // very noticeable errors.
            if (angle == 0 || angle == 180) {
                return 0;
            } else if (angle == 90) {
                return 1;
            } else if (angle == 270) {
                return -1;
            } else if (angle == 30 || angle == 150) {
                return 0.5;
            } else if (angle == 210 || angle == 330) {
                return -0.5;
            }

            // Same table as the float overload; keep the two in step.
            double rad = (double)(PI * (decimal)angle / 180);
            return Math.Sin(rad);
        }

        /// <summary>
        /// Calculates the cosine of an angle in degrees.
        /// </summary>
        /// <param name="angle">the angle to compute</param>
        /// <returns></returns>
        public static float Cos(float angle) 
        {
            // floating point errors. In reality cos(0) = 1, but the
            // method gives .99999..., which - over many calculations - gives
            // very noticeable errors.
            if (angle == 0) {
                return 1;
            } 
            else if (angle == 90 || angle == 270) {
                return 0;
            } 
            else if (angle == 180) {
                return -1;
            }
            else if (angle == 60 || angle == 300) {
                return 0.5f;
            }
            else if (angle == 120 || angle == 240) {
                return -0.5f;
            }
            // As with Sin, only these exact angles are special-cased; 360 or -90 go through
            // Math.Cos.
            double rad = (double)(PI * (decimal)angle / 180);
            return (float)Math.Cos(rad);
        }

        /// <summary>
        /// Calculates the cosine of an angle in degrees.
        /// </summary>
        /// <param name="angle">the angle to compute</param>
        /// <returns></returns>
        public static double Cos(double angle) 
        {
            // floating point errors. In reality cos(0) = 1, but the
            // method gives .99999..., which - over many calculations - gives
            // very noticeable errors.
            if (angle == 0) {
                return 1;
            } 
            else if (angle == 90 || angle == 270) {
                return 0;
            } 
            else if (angle == 180) {
                return -1;
            }
            else if (angle == 60 || angle == 300) {
                return 0.5;
            }
            else if (angle == 120 || angle == 240) {
                return -0.5;
            }
            // Same table as the float overload; keep the two in step.
            double rad = (double)(PI * (decimal)angle / 180);
            return Math.Cos(rad);
        }

        public static double AngleX(Point p1, Point p2) 
        {
            return AngleX(p1.X, p1.Y, p2.X, p2.Y);
        }

        /// <summary>
        /// Returns the direction of the vector from (x2,y2) to (x1,y1), in degrees from the
        /// positive X axis, from 0 up to 360. Coincident points give 0. Example: p1=(0,-1),
        /// p2=(0,0) gives 270.
        /// </summary>
        public static double AngleX(float x1, float y1, float x2, float y2) 
        {
            double dx = x1 - x2;
            double dy = y1 - y2;
            double rho = Math.Sqrt(dx * dx + dy * dy);
            if (rho == 0) {
                return 0;
            }
            // Acos covers only 0..180, so the sign of dy selects the other half turn.
            double angleDeg = (double)((decimal)Math.Acos(dx / rho) * 180 / PI);
            
            if (dy < 0) {
                angleDeg = 360 - angleDeg;
            }
            return angleDeg;
        }

        public static double Distance(Point p) 
        {
            return Math.Sqrt(p.X * p.X + p.Y * p.Y);
        }
        public static double Distance(int dx, int dy) 
        {
            return Math.Sqrt(dx * dx + dy * dy);
        }

        /// <summary>
        /// Gets the sign of a number (+1 or -1). If value is zero, the function
        /// returns +1.
        /// </summary>
        public static int Sign(int value) 
        {
            return (value >= 0) ? 1 : -1;
        }

        /// <summary>
        /// Gets the sign of a number (+1 or -1). If value is zero, the function
        /// returns +1.
        /// </summary>
        public static int Sign(float value) 
        {
            // NaN is not >= 0, so it gives -1.
            return (value >= 0) ? 1 : -1;
        }
    }
}
