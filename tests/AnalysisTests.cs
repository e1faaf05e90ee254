/*
 * Runs Analysis on a divider of a series 50 ohm tile and a shunt 50 ohm tile. It checks the curve
 * labels and their order, the sweep frequencies, that phase curves sit on Y2, and each trace
 * value. It then checks a logarithmic sweep and that each kind of error gives exactly one message
 * and a null result.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;
using ZedGraph;

namespace ABCDmatrix.Tests
{
    public class AnalysisTests
    {
        // series 50 ohm in tile 0, shunt 50 ohm in tile 1, the rest through
        static List<Tile> Divider()
        {
            List<Tile> tiles = TileTests.Board();
            tiles[0] = new Tile(NetworkType.SeriesZserRLC) { R_Zreal_TrRatio = 50 };
            tiles[1] = new Tile(NetworkType.ShuntYparRLC) { R_Zreal_TrRatio = 50 };
            return tiles;
        }

        [Fact]
        public void RunGivesTheTracesOfAResistiveDivider()
        {
            // Only these fields change; the expected labels rely on the other defaults, with
            // FromNode 0 and Zin shown as magnitude and phase.
            AnalysisParameter setting = new AnalysisParameter
            {
                NumberPoints = 3, ToNode = 1, ShowVoltageTransfer = true, ShowPowerTransfer = true, ShowNetworkS11 = true
            };
            List<LineItem> curves = Analysis.Run(Divider(), setting);

            Assert.Equal(new[] { "|Zin|", "Zin phase", "|V1/V0|", "V1/V0 phase", "P1/P0", "|S11|", "S11 phase" },
                curves.Select(c => c.Label.Text));
            // The default sweep runs from 1 Hz to 1e9 Hz, so 3 linear points put the middle one at
            // 1 + (1e9 - 1)/2.
            Assert.Equal(new[] { 1, 500000000.5, 1e9 }, Enumerable.Range(0, 3).Select(i => curves[0].Points[i].X));
            Assert.True(curves.Where(c => c.Label.Text.EndsWith("phase")).All(c => c.IsY2Axis));
            // In order: Zin = 2/0.02 = 100, V1/V0 = 1/2, P1/P0 = 0.02/0.04 and S11 = 50/150, with
            // every phase at 0. The same values are expected at all three points.
            double[] expected = { 100, 0, 0.5, 0, 0.5, 1.0 / 3, 0 };
            for (int c = 0; c < curves.Count; c++)
            {
                for (int i = 0; i < 3; i++)
                {
                    Assert.Equal(expected[c], curves[c].Points[i].Y, 9);
                }
            }
        }

        [Fact]
        public void RunSpacesALogarithmicSweepEvenlyInLog()
        {
            AnalysisParameter setting = new AnalysisParameter
            {
                StartFrequency = 1, StopFrequency = 1000, NumberPoints = 4, FrequencyAxisFormat = AxisFormat.Logarithmic
            };
            IPointList points = Analysis.Run(Divider(), setting)[0].Points;
            for (int i = 0; i < 4; i++)
            {
                Assert.Equal(new[] { 1.0, 10, 100, 1000 }[i], points[i].X, 9);
            }
        }

        [Fact]
        public void RunStopsWithOneMessageOnAnError()
        {
            List<LineItem> curves = new List<LineItem>();
            List<Tile> tiles = Divider();
            // Node 25 lies beyond the 24 tiles, so the range check refuses it.
            AnalysisParameter setting = new AnalysisParameter { ToNode = 25 };
            Assert.Equal(1, Messages.Close(() => curves = Analysis.Run(tiles, setting)));
            Assert.Null(curves);

            // a tile's error, reported by ExtractABCD
            setting.ToNode = 24;
            tiles[5].BlockType = NetworkType.PiNet;
            // The failing tile stops the run at the first point, so exactly one message is
            // expected.
            Assert.Equal(1, Messages.Close(() => curves = Analysis.Run(tiles, setting)));
            Assert.Null(curves);

            // no load: no current at node 0, so no input impedance
            tiles[1].BlockType = tiles[5].BlockType = NetworkType.Empty;
            // The list is reset so that the null checked below must come from this run and not the
            // previous one.
            curves = new List<LineItem>();
            Assert.Equal(1, Messages.Close(() => curves = Analysis.Run(tiles, setting)));
            Assert.Null(curves);
        }
    }
}
