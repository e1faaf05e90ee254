/*
 * Hosts the 24-tile board, the two property grids and the graph, and wires the menus to them.
 * Clicks select a tile and show it in the tile grid. File commands write or read the tile list and
 * then the settings with BinaryFormatter. Copy and Paste move deep copies of tiles, and Run hands
 * tiles and analysis to Analysis.Run and, on success, replaces the plotted curves.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using ZedGraph;

namespace ABCDmatrix
{
    public partial class MainForm : Form
    {
        const string BoardFilter = "ABCDmatrix board (*.abcd)|*.abcd|All files (*.*)|*.*";

        // the board: 4 rows of 6 tiles, in the order that Tile.NetElementDraw lays them out
        internal List<Tile> tiles = new List<Tile>();
        /// <summary>
        /// analysisPropertyGrid edits this exact object in place, so replacing the object means
        /// rebinding the grid, as OpenBoard does.
        /// </summary>
        internal AnalysisParameter analysis = new AnalysisParameter();

        // the tile that Edit/Copy keeps for Edit/Paste
        Tile copiedTile;

        public MainForm()
        {
            InitializeComponent();
            for (int i = 0; i < 24; i++)
            {
                // Every tile starts Empty.
                tiles.Add(new Tile(NetworkType.Empty));
            }
            analysisPropertyGrid.SelectedObject = analysis;

            GraphPane pane = zedGraphControl1.GraphPane;
            pane.Title.Text = "Analysis";
            pane.XAxis.Title.Text = "Frequency, Hz";
            pane.YAxis.Title.Text = "Magnitude, real part, power ratio";
            pane.Y2Axis.Title.Text = "Phase in degrees, imaginary part";
            // The right axis carries the phase curves and imaginary parts that Analysis places on
            // Y2.
            pane.Y2Axis.IsVisible = true;
        }

        private void boardPanel_Paint(object sender, PaintEventArgs e)
        {
            // The background is drawn first, so the tiles are drawn over it.
            Tile.BackgroundNetDraw(e.Graphics);
            Tile.NetElementDraw(e.Graphics, tiles);
        }

        private void boardPanel_MouseClick(object sender, MouseEventArgs e)
        {
            // The board is repainted only when the click changed the selection, but the grid is
            // rebound either way.
            if (Tile.HitSelect(e, tiles))
            {
                boardPanel.Invalidate();
            }
            tilePropertyGrid.SelectedObject = Tile.SelectedTile(tiles);
        }

        // a new BlockType changes the tile's picture
        private void tilePropertyGrid_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            boardPanel.Invalidate();
        }

        private void openToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Filter = BoardFilter;
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    OpenBoard(dialog.FileName);
                }
            }
        }

        private void saveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using (SaveFileDialog dialog = new SaveFileDialog())
            {
                dialog.Filter = BoardFilter;
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    SaveBoard(dialog.FileName);
                }
            }
        }

        // one file: the tile list, then the analysis settings
        internal void SaveBoard(string fileName)
        {
            using (FileStream stream = File.Create(fileName))
            {
                BinaryFormatter formatter = new BinaryFormatter();
                // Tiles are written before the settings, and OpenBoard reads them in the same
                // order, so the two methods must change together.
                formatter.Serialize(stream, tiles);
                formatter.Serialize(stream, analysis);
            }
        }

        internal void OpenBoard(string fileName)
        {
            using (FileStream stream = File.OpenRead(fileName))
            {
                BinaryFormatter formatter = new BinaryFormatter();
                // Exceptions from the file or the formatter are not caught here, so they leave
                // this method.
                tiles = (List<Tile>)formatter.Deserialize(stream);
                analysis = (AnalysisParameter)formatter.Deserialize(stream);
            }
            // The objects are new, so both grids must point at them, or edits would go to the
            // discarded ones.
            tilePropertyGrid.SelectedObject = Tile.SelectedTile(tiles);
            analysisPropertyGrid.SelectedObject = analysis;
            boardPanel.Invalidate();
        }

        internal void copyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Tile selected = Tile.SelectedTile(tiles);
            if (selected != null)
            {
                // The tile is copied now, so later edits to the selected tile do not reach the
                // kept copy.
                copiedTile = new Tile(selected);
            }
        }

        // the pasted tile starts unselected, so the tile grid empties
        internal void pasteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            int index = Tile.SelectedIndex(tiles);
            if (index >= 0 && copiedTile != null)
            {
                // A second copy is made, so each paste gives an independent tile and copiedTile
                // stays unchanged for further pastes.
                tiles[index] = new Tile(copiedTile);
                tilePropertyGrid.SelectedObject = null;
                boardPanel.Invalidate();
            }
        }

        private void loadS2PFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Tile selected = Tile.SelectedTile(tiles);
            if (selected == null)
            {
                // With no tile selected there is nowhere to load the file, so no dialog opens.
                return;
            }
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Filter = "Touchstone 2-port (*.s2p)|*.s2p|All files (*.*)|*.*";
                // ReadS2PFile reports a mismatch or bad data itself
                if (dialog.ShowDialog(this) == DialogResult.OK && Tile.ReadS2PFile(selected, dialog.FileName))
                {
                    // These are set only after ReadS2PFile succeeds, so a failed read leaves the
                    // tile as it was.
                    selected.VariableParameterFileName = dialog.FileName;
                    selected.ParamType = ParameterType.VariableFreq;
                    // The grid is refreshed to show properties that were changed outside it.
                    tilePropertyGrid.Refresh();
                }
            }
        }

        private void runToolStripMenuItem_Click(object sender, EventArgs e)
        {
            List<LineItem> curves = Analysis.Run(tiles, analysis);
            if (curves == null)
            {
                // A failed run leaves the previous curves on the graph.
                return;
            }
            GraphPane pane = zedGraphControl1.GraphPane;
            pane.CurveList.Clear();
            pane.CurveList.AddRange(curves);
            pane.XAxis.Type = AxisTypeOf(analysis.FrequencyAxisFormat);
            pane.YAxis.Type = AxisTypeOf(analysis.YAxisFormat);
            pane.Y2Axis.Type = AxisTypeOf(analysis.Y2AxisFormat);
            // AxisChange recomputes the scale ranges for the new curves before the repaint.
            zedGraphControl1.AxisChange();
            zedGraphControl1.Invalidate();
        }

        static AxisType AxisTypeOf(AxisFormat format)
        {
            // Only Logarithmic gives a log axis; every other format is linear.
            return format == AxisFormat.Logarithmic ? AxisType.Log : AxisType.Linear;
        }
    }
}
