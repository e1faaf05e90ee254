/*
 * Checks a save and open round trip between two fresh forms, including a tile's
 * frequency-dependent parameter list. It also checks that Paste gives the selected slot a deep
 * copy of the copied tile.
 */
using System;
using System.IO;
using Xunit;

namespace ABCDmatrix.Tests
{
    public class MainFormTests
    {
        [Fact]
        public void SaveThenOpenGivesTheSameBoardAndSettings()
        {
            string file = Path.GetTempFileName();
            using (MainForm form = new MainForm())
            {
                form.tiles[5].BlockType = NetworkType.Sparam;
                form.tiles[5].ParamType = ParameterType.VariableFreq;
                // A nested ParamList entry holding a Complex must survive the formatter.
                form.tiles[5].ParamList.Add(new ParameterSet { frequency = 1e6, P21C = new Complex(0.5, -0.5) });
                form.analysis.FromNode = 3;
                form.SaveBoard(file);
            }
            // A second form starts from 24 empty tiles, so the values checked can only come from
            // the file.
            using (MainForm form = new MainForm())
            {
                form.OpenBoard(file);
                Assert.Equal(24, form.tiles.Count);
                Assert.Equal(NetworkType.Sparam, form.tiles[5].BlockType);
                Assert.Equal(ParameterType.VariableFreq, form.tiles[5].ParamType);
                Assert.Equal(new Complex(0.5, -0.5), form.tiles[5].ParamList[0].P21C);
                Assert.Equal(3, form.analysis.FromNode);
            }
        }

        [Fact]
        public void PasteLaysADeepCopyOfTheCopiedTileOnTheSelectedOne()
        {
            using (MainForm form = new MainForm())
            {
                Tile original = form.tiles[2];
                original.BlockType = NetworkType.Transformer;
                original.FixedParam11real = 7;
                original.Select = true;
                form.copyToolStripMenuItem_Click(null, EventArgs.Empty);

                // The selection moves so that tile 9 is the paste target.
                original.Select = false;
                form.tiles[9].Select = true;
                form.pasteToolStripMenuItem_Click(null, EventArgs.Empty);
                Tile pasted = form.tiles[9];
                Assert.Equal(NetworkType.Transformer, pasted.BlockType);
                Assert.False(pasted.Select);
                // Changing the pasted tile leaves the original at 7, so Paste did not share the
                // object.
                pasted.FixedParam11real = 1;
                Assert.Equal(7, original.FixedParam11real);
            }
        }
    }
}
