/*
 * Represents a 2D affine transform as six doubles in System.Drawing Matrix order: scale-x,
 * shear-x, shear-y, scale-y, offset-x, offset-y. It also carries a GDI+ Matrix that receives the
 * same translate, rotate and scale calls. With Ei meaning Elements[i], a point maps as x' = E0·x +
 * E2·y + E4 and y' = E1·x + E3·y + E5, and the point transforms compute their output from Elements
 * with that formula. Prepended operations act in local space, before the existing transform; an
 * appended translation shifts the result afterwards.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace GameWizard.Utils
{
    public enum MatrixOrder { Prepend, Append };

    

    public class Matrix2D
    {
        /// <summary>
        /// Indices into Elements: ShearX_Pos holds how much x adds to y', and ShearY_Pos holds how
        /// much y adds to x'.
        /// </summary>
        public const int SX_Pos     = 0;
        public const int ShearX_Pos = 1;
        public const int ShearY_Pos = 2;
        public const int SY_Pos     = 3;
        public const int TX_Pos     = 4;
        public const int TY_Pos     = 5;

        private System.Drawing.Drawing2D.Matrix systemMatrix = new System.Drawing.Drawing2D.Matrix();
        /// <summary>
        /// Public and updated in place, so a caller holding this array sees the results of later
        /// operations.
        /// </summary>
        public double[] Elements = new double[6];

        public bool IsIdentity
        {
            get
            {
                throw new Exception();
            }
        }

        public bool IsInvertible
        {
            get
            {
                // The test is exact, so any nonzero determinant counts as invertible, however
                // small; a uniform scale by 2 gives 4.
                return (Determinant != 0.0);
            }
        }
        private double Determinant
        {
            get
            {
                // Determinant of the 2x2 linear part; the offset does not affect it.
                return Elements[SX_Pos] * Elements[SY_Pos] - Elements[ShearX_Pos] * Elements[ShearY_Pos];
            }
        }
        
        public double OffsetX
        {
            get
            {
                return Elements[TX_Pos];
            }
        }

        public double OffsetY
        {
            get
            {
                return Elements[TY_Pos];
            }
        }


        public Matrix2D()
        {
            Reset();
        }

        public Matrix2D Clone()
        {
            // MemberwiseClone alone would share the array and the GDI+ matrix with the original,
            // so both are copied to keep the clone independent.
            Matrix2D o = (Matrix2D)MemberwiseClone();
            o.Elements = (double[])Elements.Clone();
            o.systemMatrix = systemMatrix.Clone();
            return o;
        }

        public void Reset()
        {
            systemMatrix.Reset();
            MakeIdentity();
        }

        /// <summary>
        /// Sets Elements to the identity, which maps every point to itself.
        /// </summary>
        public void MakeIdentity()
        {
            systemMatrix.Reset();
            Elements[SX_Pos]     = 1.0;
            Elements[ShearX_Pos] = 0.0;
            Elements[ShearY_Pos] = 0.0;
            Elements[SY_Pos]     = 1.0;
            Elements[TX_Pos]     = 0.0;
            Elements[TY_Pos]     = 0.0;
        }

        public void Invert()
        {
            systemMatrix.Invert();
            // A zero determinant leaves Elements unchanged.
            double det = Determinant;
            if (det != 0.0)
            {
                double sx = Elements[SY_Pos];
                double shx = -Elements[ShearX_Pos];
                double shy = -Elements[ShearY_Pos];
                double sy = Elements[SX_Pos];
                double tx = Elements[ShearY_Pos] * Elements[TY_Pos] - Elements[SY_Pos] * Elements[TX_Pos];
                double ty = -Elements[SX_Pos] * Elements[TY_Pos] + Elements[ShearX_Pos] * Elements[TX_Pos];

                // The linear part becomes its adjugate divided by the determinant, and the offset
                // becomes the inverted linear part applied to the old offset, negated. All six
                // values are computed before any is overwritten. Example: [2,0,0,2,4,6] has det 4,
                // giving sx 0.5, tx (0·6 − 2·4)/4 = −2 and ty (−2·6 + 0·4)/4 = −3, so (8,10) maps
                // back to (2,2).
                Elements[SX_Pos]     = sx / det;
                Elements[ShearX_Pos] = shx / det;
                Elements[ShearY_Pos] = shy / det;
                Elements[SY_Pos]     = sy / det;
                Elements[TX_Pos]     = tx / det;
                Elements[TY_Pos]     = ty / det;
            }
        }

        public void Multiply(Matrix2D m)
        {
            throw new Exception();
        }

        public void Translate(double dx, double dy)
        {
            Translate(dx, dy, MatrixOrder.Prepend);
        }

        public void Translate(double dx, double dy, MatrixOrder order)
        {
            switch (order)
            {
                case MatrixOrder.Prepend:
                    systemMatrix.Translate((float)dx, (float)dy, System.Drawing.Drawing2D.MatrixOrder.Prepend);
                    // Prepending maps (dx, dy) through the current transform to get the new
                    // offset, so the shift is in local coordinates: with scale 2 and no offset,
                    // Translate(3, 4) sets the offset to (6, 8).
                    double matrix0 = Elements[SX_Pos] * dx + Elements[ShearY_Pos] * dy + Elements[TX_Pos];
                    double matrix1 = Elements[ShearX_Pos] * dx + Elements[SY_Pos] * dy + Elements[TY_Pos];
                    Elements[TX_Pos] = matrix0;
                    Elements[TY_Pos] = matrix1;
                    break;
                case MatrixOrder.Append:
                    systemMatrix.Translate((float)dx, (float)dy, System.Drawing.Drawing2D.MatrixOrder.Append);
                    // Appending adds the shift after the transform, so scale and rotation do not
                    // change it.
                    Elements[TX_Pos] = Elements[TX_Pos] + dx;
                    Elements[TY_Pos] = Elements[TY_Pos] + dy;
                    break;
            }
        }

        /// <summary>
        /// Rotates the Matrix by given angle in degrees
        /// </summary>
        public void Rotate(double angle)
        {
            Rotate(angle, MatrixOrder.Prepend);
        }

        public void Rotate(double angle, MatrixOrder order)
        {
            switch (order)
            {
                case MatrixOrder.Prepend:
                    systemMatrix.Rotate((float)angle,System.Drawing.Drawing2D.MatrixOrder.Prepend);
                    // Prepending the rotation mixes the rows (E0, E1) and (E2, E3) by the cosine
                    // and sine of the angle and leaves the offset as it is. The results go into
                    // temporaries first because each new row reads both old rows.
                    double matrix0 = MathUtils.Cos(angle) * Elements[SX_Pos] + MathUtils.Sin(angle) * Elements[ShearY_Pos];
                    double matrix1 = MathUtils.Cos(angle) * Elements[ShearX_Pos] + MathUtils.Sin(angle) * Elements[SY_Pos];
                    double matrix2 = -MathUtils.Sin(angle) * Elements[SX_Pos] + MathUtils.Cos(angle) * Elements[ShearY_Pos];
                    double matrix3 = -MathUtils.Sin(angle) * Elements[ShearX_Pos] + MathUtils.Cos(angle) * Elements[SY_Pos];
                    Elements[SX_Pos] = matrix0;
                    Elements[ShearX_Pos] = matrix1;
                    Elements[ShearY_Pos] = matrix2;
                    Elements[SY_Pos] = matrix3;
                break;
                case MatrixOrder.Append:
                    systemMatrix.Rotate((float)angle, System.Drawing.Drawing2D.MatrixOrder.Append);
                    throw new Exception();
            }
        }

        /// <summary>
        /// Rotates the Matrix by given angle in radians
        /// </summary>
        public void RotateByRadian(double angle)
        {
            RotateByRadian(angle, MatrixOrder.Prepend);
        }

        public void RotateByRadian(double angle, MatrixOrder order)
        {
            switch (order)
            {
                case MatrixOrder.Prepend:
                    throw new Exception();
                case MatrixOrder.Append:
                    throw new Exception();
            }
        }

        /// <summary>
        /// Scale the Matrix in given dimensions
        /// </summary>
        public void Scale(double sx, double sy)
        {
            Scale(sx, sy, MatrixOrder.Prepend);
        }
        /// <summary>
        /// Float arguments go to the float overload below, which does the same arithmetic as the
        /// double version.
        /// </summary>
        public void Scale(float sx, float sy)
        {
            Scale(sx, sy, MatrixOrder.Prepend);
        }

        public void Scale(double sx, double sy, MatrixOrder order)
        {
            switch (order)
            {
                case MatrixOrder.Prepend:
                    systemMatrix.Scale((float)sx, (float)sy, System.Drawing.Drawing2D.MatrixOrder.Prepend);
                    // Prepending a scale multiplies the x row (E0, E1) by sx and the y row (E2,
                    // E3) by sy and leaves the offset alone: with offset (5, 0), Scale(2, 2) keeps
                    // it at (5, 0), so points are doubled before being shifted.
                    Elements[SX_Pos] = Elements[SX_Pos] * sx;
                    Elements[ShearX_Pos] = Elements[ShearX_Pos] * sx;
                    Elements[ShearY_Pos] = Elements[ShearY_Pos] * sy;
                    Elements[SY_Pos] = Elements[SY_Pos] * sy;
                break;
                case MatrixOrder.Append:
                    systemMatrix.Scale((float)sx, (float)sy, System.Drawing.Drawing2D.MatrixOrder.Append);
                    throw new Exception();
            }
        }
        public void Scale(float sx, float sy, MatrixOrder order)
        {
            switch (order)
            {
                case MatrixOrder.Prepend:
                    systemMatrix.Scale(sx, sy, System.Drawing.Drawing2D.MatrixOrder.Prepend);
                    Elements[SX_Pos] = Elements[SX_Pos] * sx;
                    Elements[ShearX_Pos] = Elements[ShearX_Pos] * sx;
                    Elements[ShearY_Pos] = Elements[ShearY_Pos] * sy;
                    Elements[SY_Pos] = Elements[SY_Pos] * sy;
                    break;
                case MatrixOrder.Append:
                    systemMatrix.Scale(sx, sy, System.Drawing.Drawing2D.MatrixOrder.Append);
                    throw new Exception();
            }
        }

        /// <summary>
        /// Transforms the given points by this matrix
        /// </summary>
        /// <param name="points">array of points (each of type Point2f)</param>
        public void TransformPoints(Point2f[] points)
        {
            PointF[] p = new PointF[points.Length];
            for (int i = 0; i < points.Length; i++)
            {
                p[i].X = points[i].X;
                p[i].Y = points[i].Y;
            }
            systemMatrix.TransformPoints(p);

            for (int i = 0; i < points.Length; i++)
            {
                float x = (float)(Elements[SX_Pos] * points[i].X + Elements[ShearY_Pos] * points[i].Y + Elements[TX_Pos]);
                float y = (float)(Elements[ShearX_Pos] * points[i].X + Elements[SY_Pos] * points[i].Y + Elements[TY_Pos]);
                // Array elements of a struct type are variables, so these assignments update the
                // caller's array in place; both outputs were computed from the original
                // coordinates first.
                points[i].X = x;
                points[i].Y = y;
            }
        }

        /// <summary>
        /// Point2f is a struct, so the point is taken by ref to write the result back into the
        /// caller's variable.
        /// </summary>
        public void TransformPoint(ref Point2f point) {
            PointF[] p = new PointF[1];
            p[0].X = point.X;
            p[0].Y = point.Y;
            systemMatrix.TransformPoints(p);

            float px = (float)(Elements[SX_Pos] * point.X + Elements[ShearY_Pos] * point.Y + Elements[TX_Pos]);
            float py = (float)(Elements[ShearX_Pos] * point.X + Elements[SY_Pos] * point.Y + Elements[TY_Pos]);
            point.X = px;
            point.Y = py;
        }

        public void TransformPoints(PointF[] points)
        {
            PointF[] p = new PointF[points.Length];
            for (int i = 0; i < points.Length; i++)
            {
                p[i].X = points[i].X;
                p[i].Y = points[i].Y;
            }

            systemMatrix.TransformPoints(p);

            for (int i = 0; i < points.Length; i++)
            {
                float x = (float)(Elements[SX_Pos] * points[i].X + Elements[ShearY_Pos] * points[i].Y + Elements[TX_Pos]);
                float y = (float)(Elements[ShearX_Pos] * points[i].X + Elements[SY_Pos] * points[i].Y + Elements[TY_Pos]);
                points[i].X = x;
                points[i].Y = y;
            }
        }

        public void TransformPoints(Point[] points)
        {
            Point[] p = new Point[points.Length];
            for (int i = 0; i < points.Length; i++)
            {
                p[i].X = points[i].X;
                p[i].Y = points[i].Y;
            }
            systemMatrix.TransformPoints(p);

            for (int i = 0; i < points.Length; i++)
            {
                // The double result is narrowed to float and then truncated toward zero by the int
                // cast, so 2.7 becomes 2 and -2.7 becomes -2.
                float x = (float)(Elements[SX_Pos] * points[i].X + Elements[ShearY_Pos] * points[i].Y + Elements[TX_Pos]);
                float y = (float)(Elements[ShearX_Pos] * points[i].X + Elements[SY_Pos] * points[i].Y + Elements[TY_Pos]);
                points[i].X = (int)x;
                points[i].Y = (int)y;
            }
        }
    }
}
