/*
 * Holds a shared group profile field, a six-component point value type with arithmetic, and a
 * parameter struct and entry point for straight-line trajectory planning. Point6D carries three
 * position components X, Y, Z and three further components A, B, C. Its norm, p-norm and equality
 * look only at X, Y and Z, while the arithmetic operators act on all six. LineConfig bundles the
 * start and end points with the speed, acceleration and jerk values that are passed to
 * PlanningLine.
 */
using System;
using System.Linq;

namespace Garretor.Motion.TrajectoryPlannings
{
    public static class GroupPlanner
    {
        /// <summary>
        /// Public and static, so every caller shares this one value and any of them may reassign
        /// it.
        /// </summary>
        public static YKCat2.YKS_GroupProfile GroupConfig;

        public struct Point6D
        {
            public double X;
            public double Y;
            public double Z;
            public double A;
            public double B;
            public double C;

            public static Point6D Zero
            {
                get
                {
                    return new Point6D(0, 0, 0, 0, 0, 0);
                }
            }

            public double[] ToArray()
            {
                return new double[] { X, Y, Z, A, B, C };
            }
            
			/// <summary>
			/// Returns five values and leaves out B; ToArrayXYZBC below leaves out A instead.
			/// </summary>
			public double[] ToArrayXYZAC()
            {
                return new double[] { X, Y, Z, A, C };
            }
            
			public double[] ToArrayXYZBC()
            {
                return new double[] { X, Y, Z, B, C };
            }
            
			public double[] ToArrayXYZ()
            {
                return new double[] { X, Y, Z };
            }
            //以下点运算重载
            public Point6D(double[] array)
            {
                // The array needs at least six entries: further entries are ignored, and a shorter
                // array makes the indexing throw.
                this.X = array[0];
                this.Y = array[1];
                this.Z = array[2];
                this.A = array[3];
                this.B = array[4];
                this.C = array[5];
            }

            public Point6D(double x, double y, double z, double a, double b, double c)
            {
                this.X = x;
                this.Y = y;
                this.Z = z;
                this.A = a;
                this.B = b;
                this.C = c;
            }

            public Point6D(double x, double y, double z)
            {
                this.X = x;
                this.Y = y;
                this.Z = z;
                // The three-argument form sets only the position and leaves A, B and C at zero.
                this.A = 0;
                this.B = 0;
                this.C = 0;
            }

            public double Norm()
            {
                // Only X, Y and Z count, so points that differ only in A, B or C have a difference
                // of norm zero; for example (3,4,0) gives 5.
                return Math.Sqrt(X * X + Y * Y + Z * Z);
            }

            public double CalculatePNorm(double p)
            {
                // A negative p is rejected before anything is computed.
                if (p < 0)
                    throw new ArgumentException("p must be non-negative");

                double[] array = ToArrayXYZ();
                // Sums |x|^p + |y|^p + |z|^p and then takes the p-th root: for (3,-4,0), p=1 gives
                // 7 and p=2 gives 5, the same as Norm.
                double sum = array.Select(Math.Abs).Aggregate(0.0, (x, y) => x + Math.Pow(y, p));

                return Math.Pow(sum, 1.0 / p);
            }
            //重载操作符

            public static Point6D operator +(Point6D left, Point6D right)
            {
                return new Point6D(left.X + right.X, left.Y + right.Y, left.Z + right.Z, left.A + right.A, left.B + right.B, left.C + right.C);
            }

            public static Point6D operator -(Point6D left, Point6D right)
            {
                return new Point6D(left.X - right.X, left.Y - right.Y, left.Z - right.Z, left.A - right.A, left.B - right.B, left.C - right.C);
            }

            public static Point6D operator *(double left, Point6D right)
            {
                return new Point6D(left * right.X, left * right.Y, left * right.Z, left * right.A, left * right.B, left * right.C);
            }

            public static Point6D operator *(Point6D left, double right)
            {
                return new Point6D(left.X * right, left.Y * right, left.Z * right, left.A * right, left.B * right, left.C * right);
            }

            public static Point6D operator *(Point6D left, Point6D right)
            {
                // Multiplies component by component rather than forming a dot product: (1,2,3,…)
                // times (2,2,2,…) gives (2,4,6,…).
                return new Point6D(left.X * right.X, left.Y * right.Y, left.Z * right.Z, left.A * right.A, left.B * right.B, left.C * right.C);
            }

            public static Point6D operator /(Point6D left, double right)
            {
                // Without this check, 1/right would give infinity, and the components would become
                // infinite or NaN instead of the call throwing.
                if (right == 0)
                {
                    throw new DivideByZeroException();
                }

                // Multiplies by the reciprocal; for example, dividing by 4 scales each of the six
                // components by 0.25.
                return left * (1 / right);
            }

            public static bool operator ==(Point6D left, Point6D right)
            {
                // Both operators go through the tolerant Equals below, not an exact field-by-field
                // comparison.
                return left.Equals(right);
            }

            public static bool operator !=(Point6D left, Point6D right)
            {
                return !left.Equals(right);
            }

            public override string ToString()
            {
                // Formats each of the six components with the current culture and joins them with
                // commas; the overload below applies the given numeric format string to each
                // component.
                return this.X.ToString() + "," + this.Y.ToString() + "," + this.Z.ToString() + "," + this.A.ToString() + "," + this.B.ToString() + "," + this.C.ToString();
            }

            public string ToString(string format)
            {
                return this.X.ToString(format) + "," + this.Y.ToString(format) + "," + this.Z.ToString(format) + "," + this.A.ToString(format) + "," + this.B.ToString(format) + "," + this.C.ToString(format);
            }

            public bool Equals(Point6D other)
            {
                // Two points are equal when the X, Y, Z distance between them is at most 1e-8, and
                // differences in A, B and C are ignored; for example, points that differ only in C
                // compare equal.
                if ((this - other).Norm() > 0.00000001)
                {
                    return false;
                }
                return true;
            }

            public override bool Equals(object obj)
            {
                // If parameter is null, return false.
                if (obj != null && obj.GetType() == typeof(Point6D))
                {
                    // Only a boxed Point6D of exactly this type reaches the tolerant comparison;
                    // any other object gives false.
                    return this.Equals((Point6D)obj);
                }
                return false;

            }

            /// <summary>
            /// Equals takes X, Y and Z within a tolerance, so no hash of the values can agree with
            /// it; every point hashes alike.
            /// </summary>
            public override int GetHashCode()
            {
                return 0;
            }

        }

        /// <summary>
        /// 直线规划参数结构体
        /// </summary>
        public struct LineConfig
        {
            public Point6D start;
            public Point6D end;
            public double vel;
            public double start_vel;
            public double end_vel;
            public double acc;
            public double dec;
            public double jerk;
        }

        /// <summary>
        /// 直线插补轨迹规划
        /// </summary>
        public static int PlanningLine(LineConfig Line)
        {
            return 0;
        }

    }

}
