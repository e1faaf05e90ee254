namespace ABCDmatrix
{
    public class CableSet
    {
        /// <summary>
        /// The whole line's loss in dB: k1 in dB per metre per Hz, k2 in dB per metre per
        /// sqrt(Hz). For example, 2 m with k1 = 1e-8 at 100 MHz loses 2 dB.
        /// </summary>
        public static double LossDB(double frequency, double lengthMeters, double k1, double k2)
        {
            return lengthMeters * (k1 * frequency + k2 * System.Math.Sqrt(frequency));
        }
    }
}
