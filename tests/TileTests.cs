using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace ABCDmatrix.Tests
{
    public class TileTests
    {
        // 24 empty tiles, as the main window starts
        internal static List<Tile> Board()
        {
            List<Tile> tiles = new List<Tile>();
            for (int i = 0; i < 24; i++)
            {
                tiles.Add(new Tile());
            }
            return tiles;
        }

        static string TempFile(string text)
        {
            string path = Path.GetTempFileName();
            File.WriteAllText(path, text);
            return path;
        }

        // A, B, C and D of m, each as real and imaginary part
        static void AssertAbcd(ParameterSet m, params double[] expected)
        {
            Complex[] actual = { m.P11A, m.P12B, m.P21C, m.P22D };
            for (int i = 0; i < 4; i++)
            {
                Assert.Equal(expected[2 * i], actual[i].real, 6);
                Assert.Equal(expected[2 * i + 1], actual[i].imag, 6);
            }
        }

        [Fact]
        public void BoardDrawsEveryNetworkTypeAndFramesTheSelectedTile()
        {
            List<Tile> tiles = Board();
            foreach (NetworkType type in Enum.GetValues(typeof(NetworkType)))
            {
                tiles[(int)type].BlockType = type;
            }
            tiles[0].Select = true;
            using (Bitmap board = new Bitmap(860, 470))
            using (Graphics gr = Graphics.FromImage(board))
            {
                gr.Clear(Color.White);
                Tile.BackgroundNetDraw(gr);
                Tile.NetElementDraw(gr, tiles);
                // tile 0's box starts at x 26 and tile 1's at x 162: only the 3 px frame reaches
                // a pixel inside the box
                Assert.Equal(Color.Black.ToArgb(), board.GetPixel(27, 50).ToArgb());
                Assert.Equal(Color.White.ToArgb(), board.GetPixel(163, 50).ToArgb());
            }
        }

        [Fact]
        public void ClickSelectsTheTileUnderItAndAGapClearsTheSelection()
        {
            List<Tile> tiles = Board();
            // tile 7: second row, second column
            Assert.True(Tile.HitSelect(new MouseEventArgs(MouseButtons.Left, 1, 222, 162, 0), tiles));
            Assert.Equal(7, Tile.SelectedIndex(tiles));
            Assert.Same(tiles[7], Tile.SelectedTile(tiles));

            // the gap left of tile 0: a deselection asks for a repaint, a second one does not
            MouseEventArgs gap = new MouseEventArgs(MouseButtons.Left, 1, 20, 50, 0);
            Assert.True(Tile.HitSelect(gap, tiles));
            Assert.Equal(-1, Tile.SelectedIndex(tiles));
            Assert.Null(Tile.SelectedTile(tiles));
            Assert.False(Tile.HitSelect(gap, tiles));
        }

        [Fact]
        public void ReadS2PFileConvertsEachFormatAndReplacesTheList()
        {
            Tile tile = new Tile(NetworkType.Sparam);
            string ri = TempFile("! two points\n# MHz S RI R 50\n100 0.5 0.1 0.2 0.3 0.4 0.5 0.6 0.7\n\n200 1 2 3 4 5 6 7 8\n");
            Assert.True(Tile.ReadS2PFile(tile, ri));
            Assert.True(Tile.ReadS2PFile(tile, ri));
            Assert.Equal(2, tile.ParamList.Count);
            Assert.Equal(2e8, tile.ParamList[1].frequency);
            // the file's order is 11, 21, 12, 22
            AssertAbcd(tile.ParamList[0], 0.5, 0.1, 0.4, 0.5, 0.2, 0.3, 0.6, 0.7);

            tile.BlockType = NetworkType.Zparam;
            Assert.True(Tile.ReadS2PFile(tile, TempFile("# GHz Z MA R 75\n1 2 90 1 180 1 0 3 -90\n")));
            Assert.Single(tile.ParamList);
            Assert.Equal(1e9, tile.ParamList[0].frequency);
            Assert.Equal(75, tile.ReferenceResistance);
            AssertAbcd(tile.ParamList[0], 0, 2, 1, 0, -1, 0, 0, -3);

            tile.BlockType = NetworkType.Yparam;
            Assert.True(Tile.ReadS2PFile(tile, TempFile("# kHz Y DB R 50\n10 20 0 0 90 -20 180 6.0206 0\n")));
            Assert.Equal(1e4, tile.ParamList[0].frequency);
            AssertAbcd(tile.ParamList[0], 10, 0, -0.1, 0, 0, 1, 2, 0);
        }

        [Fact]
        public void ReadS2PFileReportsATypeMismatchAndBadData()
        {
            // ABCD is no Touchstone type, so no file matches it
            Tile tile = new Tile(NetworkType.ABCDparam);
            string file = TempFile("# MHz S RI R 50\n100 1 x 0 0 0 0 1 0\n");
            bool read = true;
            Assert.Equal(1, Messages.Close(() => read = Tile.ReadS2PFile(tile, file)));
            Assert.False(read);

            tile.BlockType = NetworkType.Sparam;
            read = true;
            Assert.Equal(1, Messages.Close(() => read = Tile.ReadS2PFile(tile, file)));
            Assert.False(read);
        }

        [Fact]
        public void ExtractABCDOfLumpedElements()
        {
            // 1 MHz: 1 uH is j6.2832 ohms, 1000 pF is j0.0062832 S
            Tile tile = new Tile(NetworkType.SeriesZserRLC) { R_Zreal_TrRatio = 10, LuHy_VF = 1 };
            AssertAbcd(tile.ExtractABCD(1e6, false), 1, 0, 10, 6.283185, 0, 0, 1, 0);

            tile = new Tile(NetworkType.SeriesZparRLC) { R_Zreal_TrRatio = 100, Cpf_LenMeters = 1000 };
            AssertAbcd(tile.ExtractABCD(1e6, false), 1, 0, 71.695680, -45.047724, 0, 0, 1, 0);

            tile = new Tile(NetworkType.ShuntYparRLC) { R_Zreal_TrRatio = 50, LuHy_VF = 1 };
            AssertAbcd(tile.ExtractABCD(1e6, false), 1, 0, 0, 0, 0.02, -0.159155, 1, 0);

            tile = new Tile(NetworkType.ShuntYserRLC) { R_Zreal_TrRatio = 50, LuHy_VF = 1 };
            AssertAbcd(tile.ExtractABCD(1e6, false), 1, 0, 0, 0, 0.019689, -0.002474, 1, 0);

            // ideal transformer, turns ratio 2, 10 uH, k = 1: the magnetizing arm is 2 x 10 uH, j125.66 ohms
            tile = new Tile(NetworkType.Transformer) { R_Zreal_TrRatio = 2, LuHy_VF = 10, Cablek1Freq_TransfK = 1 };
            AssertAbcd(tile.ExtractABCD(1e6, false), 0.5, 0, 0, 0, 0, -0.007958, 2, 0);
        }

        [Fact]
        public void ExtractABCDOfLinesAndStubs()
        {
            // 100 MHz, velocity factor 1: a wavelength is 2.99792458 m
            Tile line = new Tile(NetworkType.SeriesTL) { R_Zreal_TrRatio = 50, LuHy_VF = 1, Cpf_LenMeters = 2.99792458 / 4 };
            AssertAbcd(line.ExtractABCD(1e8, false), 0, 0, 0, 50, 0, 0.02, 0, 0);

            // a whole wavelength losing 0.2998 dB to k1 and as much to k2: 0.06903 Np
            line.Cpf_LenMeters = 2.99792458;
            line.Cablek1Freq_TransfK = 1e-9;
            line.Cablek2sqrtFreq = 1e-5;
            AssertAbcd(line.ExtractABCD(1e8, false), 1.002384, 0, 3.454230, 0, 0.001382, 0, 1.002384, 0);

            // an eighth-wave shorted stub is j50 ohms
            Tile stub = new Tile(NetworkType.ShuntStub) { R_Zreal_TrRatio = 50, LuHy_VF = 1, Cpf_LenMeters = 2.99792458 / 8 };
            AssertAbcd(stub.ExtractABCD(1e8, false), 1, 0, 0, 0, 0, -0.02, 1, 0);
            stub.BlockType = NetworkType.SeriesStub;
            AssertAbcd(stub.ExtractABCD(1e8, false), 1, 0, 0, 50, 0, 0, 1, 0);

            // a stub of no length is its termination: at 1 MHz, 1 uH (j6.2832 ohms) across 1000 pF
            // (j0.0062832 S) is -j0.152872 S
            stub.BlockType = NetworkType.ShuntStub;
            stub.Cpf_LenMeters = 0;
            stub.StubTermLuHy = 1;
            stub.StubTermCpF = 1000;
            AssertAbcd(stub.ExtractABCD(1e6, false), 1, 0, 0, 0, 0, -0.152872, 1, 0);
        }

        [Fact]
        public void ExtractABCDOfFixedSZAndYMatrices()
        {
            // a series 50 ohm resistor in a 50 ohm system; as the last tile, the load of S11
            Tile tile = new Tile(NetworkType.Sparam) { ReferenceResistance = 50 };
            tile.FixedParam11real = tile.FixedParam22real = 1.0 / 3;
            tile.FixedParam12real = tile.FixedParam21real = 2.0 / 3;
            AssertAbcd(tile.ExtractABCD(1e6, false), 1, 0, 50, 0, 0, 0, 1, 0);
            AssertAbcd(tile.ExtractABCD(1e6, true), 1, 0, 0, 0, 0.01, 0, 1, 0);

            // normalized Z of series 50 then shunt 50; as the last tile, a shunt 1/Z11
            tile = new Tile(NetworkType.Zparam) { ReferenceResistance = 50 };
            tile.FixedParam11real = 2;
            tile.FixedParam12real = tile.FixedParam21real = tile.FixedParam22real = 1;
            AssertAbcd(tile.ExtractABCD(1e6, false), 2, 0, 50, 0, 0.02, 0, 1, 0);
            AssertAbcd(tile.ExtractABCD(1e6, true), 1, 0, 0, 0, 0.01, 0, 1, 0);

            // normalized Y of a series 50 ohm resistor; as the last tile, a shunt Y11
            tile = new Tile(NetworkType.Yparam) { ReferenceResistance = 50 };
            tile.FixedParam11real = tile.FixedParam22real = 1;
            tile.FixedParam12real = tile.FixedParam21real = -1;
            AssertAbcd(tile.ExtractABCD(1e6, false), 1, 0, 50, 0, 0, 0, 1, 0);
            AssertAbcd(tile.ExtractABCD(1e6, true), 1, 0, 0, 0, 0.02, 0, 1, 0);
        }

        [Fact]
        public void ExtractABCDInterpolatesTheLoadedList()
        {
            Tile tile = new Tile(NetworkType.ABCDparam) { ParamType = ParameterType.VariableFreq };
            tile.ParamList.Add(new ParameterSet { frequency = 100, P11A = new Complex(1, 2), P22D = new Complex(1) });
            tile.ParamList.Add(new ParameterSet { frequency = 200, P11A = new Complex(3, 6), P22D = new Complex(1) });
            AssertAbcd(tile.ExtractABCD(150, false), 2, 4, 0, 0, 0, 0, 1, 0);
            AssertAbcd(tile.ExtractABCD(200, false), 3, 6, 0, 0, 0, 0, 1, 0);
            // outside the list, the nearest end
            AssertAbcd(tile.ExtractABCD(50, false), 1, 2, 0, 0, 0, 0, 1, 0);
            AssertAbcd(tile.ExtractABCD(300, false), 3, 6, 0, 0, 0, 0, 1, 0);
        }

        [Fact]
        public void ExtractABCDReportsAnImpossibleValueWithFrequencyMinusOne()
        {
            ParameterSet point = null;
            // a parallel RLC with no part has no impedance
            Tile tile = new Tile(NetworkType.SeriesZparRLC);
            Assert.Equal(1, Messages.Close(() => point = tile.ExtractABCD(1e6, false)));
            Assert.Equal(-1, point.frequency);

            tile.BlockType = NetworkType.PiNet;
            Assert.Equal(1, Messages.Close(() => point = tile.ExtractABCD(1e6, false)));
            Assert.Equal(-1, point.frequency);
        }

        [Fact]
        public void ComplexDivisionAndItsZeroError()
        {
            Complex quotient = Complex.One / new Complex(1, 1);
            Assert.Equal(new Complex(0.5, -0.5), quotient);
            Assert.Throws<ArgumentException>(() => Complex.One / Complex.Zero);
            Assert.Equal(-1, Complex.Exp(new Complex(0, Math.PI)).real, 12);
        }
    }
}
