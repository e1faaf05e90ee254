/*
 * Turns the board into ZedGraph curves over a frequency sweep. Run checks the node range and
 * creates an empty curve for each shown trace. Then, at each frequency from SweepFrequency, it
 * takes every tile's ABCD matrix and multiplies them from the far end back to node 0, keeping the
 * products at FromNode and ToNode. Every trace is read from those two products. An error ends the
 * run with a null result and one message.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ZedGraph;

namespace ABCDmatrix
{
    /// <summary>
    /// Sweeps the board's chain as an AnalysisParameter sets it. Tile k lies between node k and
    /// node k+1; the far end, after the last tile, is open and held at 1 V, so node n has the
    /// voltage A and the current C of the product of the tiles from n to the end.
    /// </summary>
    public class Analysis
    {
        /// <summary>
        /// Gives the curves of the traces that the settings show, or null when the run stopped on
        /// an error, which has then been reported once.
        /// </summary>
        public static List<LineItem> Run(List<Tile> tiles, AnalysisParameter setting)
        {
            int lastNode = tiles.Count;
            // Nodes run from 0 to tiles.Count, the open end, so with 24 tiles a node of 25 is
            // refused.
            if (setting.FromNode < 0 || setting.FromNode > lastNode || setting.ToNode < 0 || setting.ToNode > lastNode)
            {
                MessageBox.Show("FromNode and ToNode must lie between 0 and " + lastNode + ".", "Analysis",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return null;
            }

            List<LineItem> curves = new List<LineItem>();
            // A trace that is off leaves its curves null. The loop tests only the first curve of
            // each pair, since both curves of a pair are made together.
            LineItem zY = null, zY2 = null, voltage = null, voltagePhase = null, power = null, s11 = null, s11Phase = null;
            // Only MagnitudePhase plots magnitude and phase in degrees; any other format plots the
            // real and imaginary parts.
            bool polar = setting.InputZFormat == ComplexFormat.MagnitudePhase;
            if (setting.ShowInputZ)
            {
                zY = Curve(curves, polar ? "|Zin|" : "Re Zin", Color.Blue, false);
                zY2 = Curve(curves, polar ? "Zin phase" : "Im Zin", Color.SteelBlue, true);
            }
            if (setting.ShowVoltageTransfer)
            {
                voltage = Curve(curves, "|V" + setting.ToNode + "/V" + setting.FromNode + "|", Color.Red, false);
                voltagePhase = Curve(curves, "V" + setting.ToNode + "/V" + setting.FromNode + " phase", Color.Salmon, true);
            }
            if (setting.ShowPowerTransfer)
            {
                power = Curve(curves, "P" + setting.ToNode + "/P" + setting.FromNode, Color.Green, false);
            }
            if (setting.ShowNetworkS11)
            {
                s11 = Curve(curves, "|S11|", Color.Purple, false);
                s11Phase = Curve(curves, "S11 phase", Color.Violet, true);
            }

            Complex refResistance = new Complex(setting.RefResistanceS11Display);
            try
            {
                // A NumberPoints of zero or less runs no points and returns the curves with no
                // points in them.
                for (int i = 0; i < setting.NumberPoints; i++)
                {
                    double frequency = SweepFrequency(setting, i);
                    ParameterSet[] abcd = new ParameterSet[tiles.Count];
                    for (int k = 0; k < tiles.Count; k++)
                    {
                        // Only the last tile is passed true. The first failing tile ends the whole
                        // run, so one message appears however many points remain.
                        abcd[k] = tiles[k].ExtractABCD(frequency, k == tiles.Count - 1);
                        if (abcd[k].frequency == -1)
                        {
                            return null;    // ExtractABCD has shown why
                        }
                    }

                    // This is the identity matrix, so at the open end A = 1 and C = 0.
                    ParameterSet chain = new ParameterSet();
                    chain.P11A.real = 1;
                    chain.P22D.real = 1;
                    ParameterSet from = null, to = null;
                    // Going backwards, chain becomes tile node times the tiles after it. Operator
                    // * returns a new set, so from and to keep the value at their own node. The
                    // range check guarantees that both get set.
                    for (int node = lastNode; node >= 0; node--)
                    {
                        if (node < lastNode)
                        {
                            chain = abcd[node] * chain;
                        }
                        if (node == setting.FromNode)
                        {
                            from = chain;
                        }
                        if (node == setting.ToNode)
                        {
                            to = chain;
                        }
                    }

                    Complex inputZ = null;
                    if (zY != null || s11 != null)
                    {
                        // Zin = A/C. A series 50 ohm tile followed by a shunt 50 ohm tile gives A
                        // = 2 and C = 0.02 at node 0, so Zin = 100.
                        inputZ = from.P11A / from.P21C;
                    }
                    if (zY != null)
                    {
                        zY.AddPoint(frequency, polar ? Complex.Magnitude(inputZ) : inputZ.real);
                        zY2.AddPoint(frequency, polar ? Complex.ArgDegr(inputZ) : inputZ.imag);
                    }
                    if (voltage != null)
                    {
                        // A node's voltage is its A, so the ratio is 1/2 = 0.5 in that divider.
                        Complex transfer = to.P11A / from.P11A;
                        voltage.AddPoint(frequency, Complex.Magnitude(transfer));
                        voltagePhase.AddPoint(frequency, Complex.ArgDegr(transfer));
                    }
                    if (power != null)
                    {
                        // This is Re(V·conj I) with V = A and I = C, which gives 0.02 / 0.04 = 0.5
                        // in that divider.
                        power.AddPoint(frequency, (to.P11A * Complex.Conjugate(to.P21C)).real /
                            (from.P11A * Complex.Conjugate(from.P21C)).real);
                    }
                    if (s11 != null)
                    {
                        // Against a 50 ohm reference, (100 - 50)/(100 + 50) = 1/3.
                        Complex reflection = (inputZ - refResistance) / (inputZ + refResistance);
                        s11.AddPoint(frequency, Complex.Magnitude(reflection));
                        s11Phase.AddPoint(frequency, Complex.ArgDegr(reflection));
                    }
                }
            }
            catch (ArgumentException e)
            {
                // Any curves already built are dropped.
                MessageBox.Show(e.Message, "Analysis", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return null;
            }
            return curves;
        }

        // point i of the sweep, both ends included, evenly spaced on the frequency axis as drawn
        static double SweepFrequency(AnalysisParameter setting, int i)
        {
            // With a single point the fraction stays 0, so the sweep is just StartFrequency.
            double fraction = 0;
            if (setting.NumberPoints > 1)
            {
                fraction = (double)i / (setting.NumberPoints - 1);
            }
            if (setting.FrequencyAxisFormat == AxisFormat.Logarithmic)
            {
                // A sweep from 1 to 1000 Hz in 4 points steps by 1000^(1/3) = 10, giving 1, 10,
                // 100 and 1000.
                return setting.StartFrequency * Math.Pow(setting.StopFrequency / setting.StartFrequency, fraction);
            }
            // A sweep from 1 to 1e9 Hz in 3 points gives 1, 500000000.5 and 1e9.
            return setting.StartFrequency + (setting.StopFrequency - setting.StartFrequency) * fraction;
        }

        static LineItem Curve(List<LineItem> curves, string label, Color color, bool onY2)
        {
            // Adding the curve here makes the list order the creation order, which the tests
            // check.
            LineItem curve = new LineItem(label, new PointPairList(), color, SymbolType.None);
            curve.IsY2Axis = onY2;
            curves.Add(curve);
            return curve;
        }
    }
}
