/*
 * A mutable complex number for numeric work, with public real and imag fields. Each arithmetic
 * operator and static function builds a new instance from those parts, using the standard formulas
 * on System.Math. Division multiplies by the conjugate and divides by the squared magnitude. Tan
 * and Tanh go through that division, so they throw when their denominator is exactly zero.
 * Equality compares both parts by value.
 */
using System;

namespace ABCDmatrix
{
    /// <summary>
	/// A complex number class
	/// </summary>
	/// 

    [Serializable]
    public class Complex
    {
        public double real = 0;
        public double imag = 0;

        public Complex(double real, double imag)
        {
            this.real = real;
            this.imag = imag;
        }

        public Complex(float real, float imag)
        {
            this.real = real;
            this.imag = imag;
        }

        public Complex(int real, int imag)
        {
            this.real = real;
            this.imag = imag;
        }

        public Complex()
        {
            real = 0;
            imag = 0;
        }

        public Complex(double real)
        {
            this.real = real;
            imag = 0;
        }

        public Complex(float real)
        {
            this.real = real;
            imag = 0;
        }

        public Complex(int real)
        {
            this.real = real;
            imag = 0;
        }

        /// <summary>
        /// Copy constructor: it copies both parts, so later writes to either object leave the other
        /// unchanged.
        /// </summary>
        public Complex(Complex c1)
        {
            this.real = c1.real;
            this.imag = c1.imag;
        }

        public static Complex operator +(Complex c1, Complex c2)
        {
            return new Complex(
                c1.real + c2.real,
                c1.imag + c2.imag);
        }

        public static Complex operator -(Complex c1, Complex c2)
        {
            return new Complex(
                c1.real - c2.real,
                c1.imag - c2.imag);
        }

        public static Complex operator -(Complex c1)
        {
            return new Complex(
                -c1.real,
                -c1.imag);
        }


        /// <summary>
        /// Example: (1 + j2)(3 + j4) gives real 3 - 8 = -5 and imaginary 4 + 6 = 10, so -5 + j10.
        /// </summary>
        public static Complex operator *(Complex c1, Complex c2)
        {
            return new Complex(
                c1.real * c2.real - c1.imag * c2.imag,
                c1.real * c2.imag + c1.imag * c2.real);
        }

        public static Complex Conjugate(Complex c1)
        {
            return new Complex(c1.real, -c1.imag);
        }

        public static double Magnitude(Complex c1)
        {
            return Math.Sqrt(c1.real * c1.real + c1.imag * c1.imag);
        }

        public static double MagnitudeDB(Complex c1)
        {
            // A magnitude of 10 gives 20 dB. A zero magnitude gives negative infinity from
            // Math.Log10 rather than an exception.
            return 20.0 * Math.Log10(Complex.Magnitude(c1));
        }

        public static double ArgRad(Complex c1)
        {
            // Atan2 takes the imaginary part first and returns the angle in the range -π to π, so
            // -1 + j0 gives π.
            return Math.Atan2(c1.imag, c1.real);
        }

        // convert radians to degrees
        public static double ArgDegr(Complex c1)
        {
            return (180d/Math.PI*ArgRad(c1));
        }

        public static Complex operator /(Complex c1, Complex c2)
        {
            // With epsilon at zero, only a divisor whose squared magnitude is exactly zero throws.
            // Tiny nonzero divisors still divide and may overflow to infinity.
            const double epsilon = 0.0;
            double div = c2.real * c2.real + c2.imag * c2.imag;
            if (div > epsilon)
            {
                // Multiplying by the conjugate makes the denominator real. Example: 1 / j gives
                // num = -j and div = 1, so the result is 0 - j1.
                Complex num = c1 * Conjugate(c2);
                return new Complex(num.real / div,
                    num.imag / div);
            }
            else
                throw new System.ArgumentException("Complex: division by zero");
        }

        public static Complex Exp(Complex c1)
        {
            // Adding the parts gives e^a·cos b + j e^a·sin b for input a + jb, which is e^z.
            return Cosh(c1) + Sinh(c1);
        }

        public static Complex Log(Complex c1)
        {
            // Half the natural log of the squared magnitude equals ln|z|. A zero input gives
            // negative infinity here instead of throwing.
            return new Complex(
                Math.Log(c1.real * c1.real + c1.imag * c1.imag) / 2,
                ArgRad(c1));
        }

        public override string ToString()
        {
            if (imag >= 0)
            {
                return String.Format("{0} + j{1}", real, imag);
            }
            else
            {
                return String.Format("{0} - j{1}", real, -imag);
            }
        }

        public static Complex Sin(Complex c1)
        {
            return new Complex(
                Math.Sin(c1.real) * Math.Cosh(c1.imag),
                Math.Cos(c1.real) * Math.Sinh(c1.imag));
        }

        public static Complex Cos(Complex c1)
        {
            return new Complex(
                Math.Cos(c1.real) * Math.Cosh(c1.imag),
                -Math.Sin(c1.real) * Math.Sinh(c1.imag));
        }

        public static Complex Tan(Complex c1)
        {
            // Throws ArgumentException through the division operator when Cos(c1) is exactly zero.
            return Sin(c1) / Cos(c1);
        }

        public static Complex Sinh(Complex c1)
        {
            return new Complex(
                Math.Sinh(c1.real) * Math.Cos(c1.imag),
                Math.Cosh(c1.real) * Math.Sin(c1.imag));
        }

        public static Complex Cosh(Complex c1)
        {
            return new Complex(
                Math.Cosh(c1.real) * Math.Cos(c1.imag),
                Math.Sinh(c1.real) * Math.Sin(c1.imag));
        }

        public static Complex Tanh(Complex c1)
        {
            return Sinh(c1) / Cosh(c1);
        }

        public override bool Equals(object obj)
        {
            // Comparing exact runtime types means an instance of a derived class never equals a
            // base Complex.
            if (obj == null || GetType() != obj.GetType())
                return false;

            Complex c = (Complex)obj;
            return real == c.real && imag == c.imag;
        }

        public override int GetHashCode()
        {
            // Each part is truncated to int before the XOR, so 1.2 + j0 and 1.9 + j0 share a hash.
            // Equal values still always hash alike.
            return (int)real ^ (int)imag;
        }



        public static bool operator ==(Complex c1, Complex c2)
        {
            // Object.Equals returns true when both operands are null and false when only one is.
            // Otherwise it calls the overridden Equals.
            return Object.Equals(c1, c2);
        }

        public static bool operator !=(Complex c1, Complex c2)
        {
            return !Object.Equals(c1, c2);
        }

        /// <summary>
        /// readonly fixes only the reference. Because the fields are public, writing to a shared
        /// constant's parts changes it for every user.
        /// </summary>
        public static readonly Complex Zero = new Complex();
        public static readonly Complex One = new Complex(1);
        public static readonly Complex Two = new Complex(2);
        public static readonly Complex J = new Complex(0, 1);
    }
}
