using System;

namespace ABCDmatrix
{
    /// <summary>
    /// The four elements of a 2-port matrix (ABCD, S, Y or Z) at one frequency. Each element is
    /// a Complex of its own, since the S2P reader and the Tile properties write into them.
    /// </summary>
    [Serializable()]
    public class ParameterSet
    {
        public double frequency;
        public Complex P11A;
        public Complex P12B;
        public Complex P21C;
        public Complex P22D;

        public ParameterSet()
        {
            P11A = new Complex();
            P12B = new Complex();
            P21C = new Complex();
            P22D = new Complex();
        }

        // deep copy
        public ParameterSet(ParameterSet copyfrom)
        {
            frequency = copyfrom.frequency;
            P11A = new Complex(copyfrom.P11A);
            P12B = new Complex(copyfrom.P12B);
            P21C = new Complex(copyfrom.P21C);
            P22D = new Complex(copyfrom.P22D);
        }

        /// <summary>
        /// Linear in frequency on the real and imaginary part of each element. Identical
        /// endpoints give that point's values.
        /// </summary>
        public static ParameterSet Interpolate(ParameterSet low, ParameterSet high, double frequency)
        {
            Complex fraction = new Complex(0.0);
            if (high.frequency != low.frequency)
            {
                fraction.real = (frequency - low.frequency) / (high.frequency - low.frequency);
            }

            ParameterSet point = new ParameterSet();
            point.frequency = frequency;
            point.P11A = low.P11A + fraction * (high.P11A - low.P11A);
            point.P12B = low.P12B + fraction * (high.P12B - low.P12B);
            point.P21C = low.P21C + fraction * (high.P21C - low.P21C);
            point.P22D = low.P22D + fraction * (high.P22D - low.P22D);
            return point;
        }

        // scale all four elements
        public static ParameterSet operator *(Complex scale, ParameterSet set)
        {
            ParameterSet point = new ParameterSet();
            point.frequency = set.frequency;
            point.P11A = scale * set.P11A;
            point.P12B = scale * set.P12B;
            point.P21C = scale * set.P21C;
            point.P22D = scale * set.P22D;
            return point;
        }

        public static ParameterSet operator /(ParameterSet set, Complex scale)
        {
            return (Complex.One / scale) * set;
        }

        // matrix product, for a chain of ABCD matrices
        public static ParameterSet operator *(ParameterSet left, ParameterSet right)
        {
            ParameterSet point = new ParameterSet();
            point.frequency = left.frequency;
            point.P11A = left.P11A * right.P11A + left.P12B * right.P21C;
            point.P12B = left.P11A * right.P12B + left.P12B * right.P22D;
            point.P21C = left.P21C * right.P11A + left.P22D * right.P21C;
            point.P22D = left.P21C * right.P12B + left.P22D * right.P22D;
            return point;
        }
    }
}
