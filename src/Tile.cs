/*
 * Represents one element in a cascade of two-port networks laid out on a grid, and turns each
 * element into an ABCD matrix at a requested frequency. Each Tile holds a network type, either
 * fixed parameters or a frequency list loaded from a Touchstone two-port file, and component
 * values whose meaning depends on that type. The static drawing methods paint a numbered wire grid
 * of 4 rows by 6 columns, then place each tile's bitmap into it in list order. HitSelect and the
 * selection lookups use the same row-major placement, sharing state through each tile's Select
 * flag. ReadS2PFile fills ParamList, and FindInterpolate searches it when ExtractABCD evaluates a
 * tile whose ParamType is not Fixed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace ABCDmatrix
{
    /// <summary>
    /// Holds one grid cell's network element: its type, the values that describe it, and whether it
    /// is selected for editing. The static members below define one shared pixel layout, so
    /// drawing, hit testing and numbering agree on where each cell sits.
    /// </summary>
    [Serializable()]
    public class Tile
    {
        //margins and background dimensions
        static int LeftMargin = 10;
        /// <summary>
        /// LeftMargin and TopMargin set the grid's top-left corner. NetElementDraw and HitSelect
        /// start their first cell box from these same two values, so changing them keeps the tiles
        /// on the wires.
        /// </summary>
        static int RightMargin = 10;
        static int TopMargin = 10;
        static int BotMargin = 10;
        /// <summary>
        /// Distance in pixels from a cell's top edge to its series (blue) wire, and from its bottom
        /// edge to its shunt (red) wire.
        /// </summary>
        static int wireInset = 11;

        //tile dimensions
        static int cellHeight = 80;
        /// <summary>
        /// Each cell is 120 x 80 px, with 16 px gaps between columns and 32 px gaps between rows.
        /// Columns therefore repeat every 136 px and rows every 112 px.
        /// </summary>
        static int cellVspace = 32;
        static int cellWidth = 120;
        static int cellHspace = 16;

        // Number of cells (rows and columns)
        static int maxRow = 4;
        /// <summary>
        /// Grid size shared by drawing and hit testing. The background shows maxRow rows of maxCol
        /// cells, and NetElementDraw and HitSelect start a new row after every maxCol tiles.
        /// </summary>
        static int maxCol = 6;

        // constructors for tile colection
        public Tile(NetworkType NetType)
        {
            // A new tile starts with empty fixed parameters, an empty frequency list and a default
            // ratio, so the property wrappers below never dereference null. ReferenceResistance
            // stays 0 until it is set or read from a file.
            BlockType = NetType;
            FixedParam = new ParameterSet();
            ParamList = new List<ParameterSet>();
            I1I2ratio = new Complex();
        }

        /// <summary>
        /// Equivalent to the typed constructor with NetworkType.Empty. ExtractABCD treats Empty as
        /// an identity (straight-through) matrix, and Draw shows it with the empty bitmap.
        /// </summary>
        public Tile()
        {
            BlockType = NetworkType.Empty;
            FixedParam = new ParameterSet();
            ParamList = new List<ParameterSet>();
            I1I2ratio = new Complex();
        }

        /// <summary>
        /// Copy constructor. The ParameterSet and Complex members are rebuilt through their own
        /// copy constructors rather than shared with the source tile.
        /// </summary>
        public Tile(Tile copyfrom)
        {
            // copy simple members
            BlockType = copyfrom.BlockType;
            ParamType = copyfrom.ParamType;
            R_Zreal_TrRatio = copyfrom.R_Zreal_TrRatio;
            LuHy_VF = copyfrom.LuHy_VF;
            Cpf_LenMeters = copyfrom.Cpf_LenMeters;
            Cablek1Freq_TransfK = copyfrom.Cablek1Freq_TransfK;
            CableZimag = copyfrom.CableZimag;
            StubTermR = copyfrom.StubTermR;
            StubTermLuHy = copyfrom.StubTermLuHy;
            StubTermCpF = copyfrom.StubTermCpF;

            Cablek2sqrtFreq = copyfrom.Cablek2sqrtFreq;
            ForceI1I2 = copyfrom.ForceI1I2;
            ReferenceResistance = copyfrom.ReferenceResistance;
            I1I2ratio = new Complex(copyfrom.I1I2ratio);
            // A copy starts unselected. SelectedIndex and SelectedTile return only the first
            // selected tile, so a copied flag could hide the one actually chosen.
            Select = false;
            // A null file name marks a tile that is not in variable mode, so null is kept as null
            // instead of being copied.
            if (copyfrom.VariableParameterFileName != null)
            {
                VariableParameterFileName = String.Copy(copyfrom.VariableParameterFileName);
            }
            else
            {
                VariableParameterFileName = null;
            }

            // copy composite members
            FixedParam = new ParameterSet(copyfrom.FixedParam);

            // Each list point is copied one by one, so the new list owns its own ParameterSet
            // objects in the same frequency order, which FindInterpolate relies on.
            ParamList = new List<ParameterSet>();
            ParameterSet newpoint;
            foreach (ParameterSet oldpoint in copyfrom.ParamList)
            {
                newpoint = new ParameterSet(oldpoint);
                ParamList.Add(newpoint);
            }

        }

        // member definitions and functions
        [Category("Network Type"), Description("The type of network element.")]
        public NetworkType BlockType { get; set; }

        [Category("Parameter Type"), Description("The characteristics of the network parameters.")]
        public ParameterType ParamType { get; set; }

        /// <summary>
        /// Kept as a public field. Property-browsing UI such as PropertyGrid reads the Category and
        /// Description attributes and lists properties, not fields, so the wrappers below expose
        /// the four complex entries one part at a time. P11A, P12B, P21C and P22D hold matrix
        /// elements 11, 12, 21 and 22, read as A, B, C and D for an ABCD block.
        /// </summary>
        public ParameterSet FixedParam;

        /// <summary>
        /// Each wrapper reads and writes straight through to FixedParam, which every constructor
        /// creates before these can be used.
        /// </summary>
        [Category("2-port Matrix Fixed Parameter"), Description("The real part of matrix element 11 in fixed parameterized 2-port.")]
        public Double FixedParam11real { get { return FixedParam.P11A.real; } set { FixedParam.P11A.real = value; } }

        [Category("2-port Matrix Fixed Parameter"), Description("The imaginary part of matrix element 11 in fixed parameterized 2-port.")]
        public Double FixedParam11imag { get { return FixedParam.P11A.imag; } set { FixedParam.P11A.imag = value; } }

        [Category("2-port Matrix Fixed Parameter"), Description("The real part of matrix element 21 in fixed parameterized 2-port.")]
        public Double FixedParam21real { get { return FixedParam.P21C.real; } set { FixedParam.P21C.real = value; } }

        [Category("2-port Matrix Fixed Parameter"), Description("The imaginary part of matrix element 21 in fixed parameterized 2-port")]
        public Double FixedParam21imag { get { return FixedParam.P21C.imag; } set { FixedParam.P21C.imag = value; } }

        [Category("2-port Matrix Fixed Parameter"), Description("The real part of matrix element 22 in fixed parameterized 2-port")]
        public Double FixedParam22real { get { return FixedParam.P22D.real; } set { FixedParam.P22D.real = value; } }

        [Category("2-port Matrix Fixed Parameter"), Description("The imaginary part of matrix element 22 in fixed parameterized 2-port")]
        public Double FixedParam22imag { get { return FixedParam.P22D.imag; } set { FixedParam.P22D.imag = value; } }

        [Category("2-port Matrix Fixed Parameter"), Description("The real part of matrix element 12 in fixed parameterized 2-port")]
        public Double FixedParam12real { get { return FixedParam.P12B.real; } set { FixedParam.P12B.real = value; } }

        [Category("2-port Matrix Fixed Parameter"), Description("The imaginary part of matrix element 12 in fixed parameterized 2-port")]
        public Double FixedParam12imag { get { return FixedParam.P12B.imag; } set { FixedParam.P12B.imag = value; } }

        /// <summary>
        /// The frequency list used in variable mode. ReadS2PFile fills it in the order the file
        /// lists frequencies, and FindInterpolate searches it.
        /// </summary>
        [Category("Frequency-Variable Parameters List"), Description("The Variable Parameters List.")]
        public List<ParameterSet> ParamList { get; set; }

        /// <summary>
        /// These component fields are reused across network types. ExtractABCD reads
        /// R_Zreal_TrRatio as resistance, line Zo real part or turns ratio; LuHy_VF as inductance
        /// in uH or velocity factor; and Cpf_LenMeters as capacitance in pF or line length in
        /// meters, depending on BlockType.
        /// </summary>
        [Category("Component Parameter"), Description("The value of resistance Ohms in RLC component, or Zo.real for transmission line.\n\rThe value of turns ratio for transformer.")]
        public double R_Zreal_TrRatio { get; set; }

        [Category("Component Parameter"), Description("The value of inductance uHy in RLC component & Transformer primary, or VF for transmission line.")]
        public double LuHy_VF { get; set; }

        [Category("Component Parameter"), Description("The value of capacitance pF in RLC component, or length in meters for transmission line.")]
        public double Cpf_LenMeters { get; set; }

        /// <summary>
        /// For a transformer, ExtractABCD multiplies this by the turns ratio and the inductance to
        /// get the magnetizing inductance. For lines and stubs it is passed to CableSet.LossDB as
        /// the first loss coefficient.
        /// </summary>
        [Category("Component Parameter"), Description("The loss per meter/hz for transmission line, or transformer coupling coefficient (-1..+1).")]
        public double Cablek1Freq_TransfK { get; set; }

        [Category("Component Parameter"), Description("The value of Zo.imag for transmission line.")]
        public double CableZimag { get; set; }

        /// <summary>
        /// StubTermR, StubTermLuHy and StubTermCpF feed ComputeStubTermZ. A zero R together with a
        /// zero L makes the stub end a short, whatever the capacitance.
        /// </summary>
        [Category("Component Parameter"), Description("Stub termination resistance (real part), Ohms")]
        public double StubTermR { get; set; }

        [Category("Component Parameter"), Description("Stub termination series inductance, uHy")]
        public double StubTermLuHy { get; set; }

        [Category("Component Parameter"), Description("Stub termination shunt capacitance, pF")]
        public double StubTermCpF { get; set; }

        [Category("Component Parameter"), Description("The loss per meter/sqrt(hz) for transmission line")]
        public double Cablek2sqrtFreq { get; set; }    

        /// <summary>
        /// The forcing current ratio itself lives in I1I2ratio; the two wrappers below split it
        /// into real and imaginary parts for editing, as the FixedParam wrappers do.
        /// </summary>
        [Category("Forcing Current"), Description("Forcing input current condition enabled")]
        public bool ForceI1I2 { get; set; }

        [Category("Forcing Current"), Description("The real part of forcing current I1 (left side) divided by current I2 (right side)")]
        public double ForceI1I2real { get { return I1I2ratio.real; } set { I1I2ratio.real = value; } }

        [Category("Forcing Current"), Description("The imaginary part of forcing current I1 (left side) divided by current I2 (right side)")]
        public double ForceI1I2imag { get { return I1I2ratio.imag; } set { I1I2ratio.imag = value; } }

        /// <summary>
        /// Created in every constructor, because ForceI1I2real and ForceI1I2imag dereference it.
        /// </summary>
        public Complex I1I2ratio;

        [Category("Frequency-Variable S2P FileName"), Description("The name of the file containing the list of parameters vs. frequency.")]
        public String VariableParameterFileName { get; set; } // null string if not in variable mode

        /// <summary>
        /// Scales normalized parameters. ExtractABCD multiplies Z data by it, divides Y data by it,
        /// and uses it as Zo in the S to ABCD conversion. ReadS2PFile sets it from the option line.
        /// </summary>
        [Category("S,Y,Z Reference Resistance"), Description("The reference resistance for S,Y,Z parameters of the tile.")]
        public Double ReferenceResistance { get; set; }

        /// <summary>
        /// Set and cleared by HitSelect; Draw frames a selected tile with a heavier pen.
        /// </summary>
        public bool Select;  // tile element selected for editing

        //draw a network tile
        public void Draw(Graphics gr, Rectangle tileBox)
        {
            // Chooses the bitmap by type; paired types, such as the parallel and series RLC
            // variants, share one picture. A type with no case here throws ArgumentException to
            // the caller.
            switch (BlockType)
            {
                case NetworkType.Empty:
                    gr.DrawImage(tilebitmaps.Empty, tileBox);break;

                case NetworkType.ShuntYparRLC:
                case NetworkType.ShuntYserRLC:
                    gr.DrawImage(tilebitmaps.Shunt_Y, tileBox);break;

                case NetworkType.SeriesZparRLC:
                case NetworkType.SeriesZserRLC:
                    gr.DrawImage(tilebitmaps.Series_Z, tileBox);break;

                case NetworkType.SeriesTL:
                    gr.DrawImage(tilebitmaps.Series_TL, tileBox);break;

                case NetworkType.Transformer:
                    gr.DrawImage(tilebitmaps.Transformer, tileBox);break;

                case NetworkType.PiNet:
                    gr.DrawImage(tilebitmaps.Pi_Net, tileBox);break;

                case NetworkType.TeeNet:
                    gr.DrawImage(tilebitmaps.Tee_Net, tileBox);break;

                case NetworkType.ABCDparam:
                    gr.DrawImage(tilebitmaps.ABCDmatrix, tileBox);break;

                case NetworkType.Sparam:
                    gr.DrawImage(tilebitmaps.Smatrix, tileBox);break;

                case NetworkType.Zparam:
                    gr.DrawImage(tilebitmaps.Zmatrix, tileBox);break;

                case NetworkType.Yparam:
                    gr.DrawImage(tilebitmaps.Ymatrix, tileBox);break;

                case NetworkType.ShuntStub:
                    gr.DrawImage(tilebitmaps.Shunt_Stub, tileBox);break;

                case NetworkType.SeriesStub:
                    gr.DrawImage(tilebitmaps.Series_Stub, tileBox);break;

                default:
                    throw new ArgumentException("Tile.Draw: invalid network element type");
            }

            // The selected tile gets a thicker 3 px frame.
            if (Select)
            {
                // The 3 px pen is created and disposed locally. The stock Pens.Black used below is
                // shared and is not disposed.
                using (Pen framePen = new Pen(Color.Black, 3))
                {
                    gr.DrawRectangle(framePen, tileBox);
                }
            }
            else
            {
                gr.DrawRectangle(Pens.Black, tileBox);
            }
        }

        //draw the background grid for the network tiles
        public static void BackgroundNetDraw(Graphics gr)
        {
            // The grid's top-left corner comes from the margins. Every wire and cell position
            // below is computed from the static cell constants, offset from displayBox.Left and
            // displayBox.Top.
            Rectangle displayBox = new Rectangle(LeftMargin, TopMargin,
                (int)gr.ClipBounds.Width - RightMargin - LeftMargin,
                (int)gr.ClipBounds.Height - BotMargin - TopMargin);

            // The grey dashed pen draws cell outlines, blue draws the series wires and red the
            // shunt wires. These three pens are disposed at the end of the method.
            Pen greypen = new Pen(Color.Gray);
            greypen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
            Pen bluepen = new Pen(Color.Blue);
            Pen redpen = new Pen(Color.Red);
            Brush greybrush = Brushes.Gray;
            
            //horizontal wires
            int right = displayBox.Left + cellHspace + maxCol * (cellWidth + cellHspace);
            // With 6 columns of 136 px plus the 16 px left gap, right = Left + 832; with 4 rows of
            // 112 px, bot = Top + 448.
            int bot = displayBox.Top + maxRow * (cellHeight + cellVspace);

            Point left = new Point(displayBox.Left, displayBox.Top);
            Point rite = new Point(right, displayBox.Top);
            gr.DrawLine(greypen, left, rite);
            // Starting from the top edge, each row adds one line at its bottom (+80) and one at
            // the next row's top (+32), giving 9 horizontal lines in all.
            for (int i = 0; i < maxRow; i++)
            {
                left.Y += cellHeight;
                rite.Y += cellHeight;
                gr.DrawLine(greypen, left, rite);
                left.Y += cellVspace;
                rite.Y += cellVspace;
                gr.DrawLine(greypen, left, rite);
            }

            //blue (top row) and red (bot row) stubs
            left.X = displayBox.Left;
            // These full-width lines run through the gaps between rows. For the first gap, y goes
            // from Top+11 by +80 to Top+91 for blue, then by +10 to Top+101 for red: 11 px below
            // the upper cell and 11 px above the lower one.
            left.Y = displayBox.Top + wireInset;
            rite.X = right;
            rite.Y = displayBox.Top + wireInset;
            // Runs maxRow - 1 times, because only the gaps between rows get these lines. The
            // closing +22 brings y to Top+123, the next row's series wire level, before the next
            // +80.
            for (int i = 0; i < maxRow - 1; i++)
            {
                left.Y += cellHeight;
                rite.Y += cellHeight;
                gr.DrawLine(bluepen, left, rite);
                left.Y += cellVspace - 2 * wireInset;
                rite.Y += cellVspace - 2 * wireInset;
                gr.DrawLine(redpen, left, rite);
                left.Y += 2 * wireInset;
                rite.Y += 2 * wireInset;
            }

            //vertical wires
            left = new Point(displayBox.Left, displayBox.Top);
            // Vertical lines span the full grid height, from Top to Top+448. There is one on each
            // side of the left gap, then one for each column's right edge and one after the
            // following gap, giving 14 lines.
            rite = new Point(displayBox.Left, bot);
            gr.DrawLine(greypen, left, rite);
            left.X += cellHspace;
            rite.X += cellHspace;
            gr.DrawLine(greypen, left, rite);

            for (int j = 0; j < maxCol; j++)
            {
                left.X += cellWidth;
                rite.X += cellWidth;
                gr.DrawLine(greypen, left, rite);
                left.X += cellHspace;
                rite.X += cellHspace;
                gr.DrawLine(greypen, left, rite);
            }

            //blue (left column) and red (right column) stubs
            left.X = displayBox.Left;
            // These short vertical segments on the left edge join each gap's blue and red lines
            // down to the next row's series and shunt wire levels.
            rite.X = displayBox.Left;
            // Starting 22 px above the top (and rite 32 px lower) makes the first +112 step land
            // on the first gap. Blue then runs from Top+90 to Top+122 and red from Top+100 to
            // Top+180, next to the row 1 wires at Top+123 and Top+181.
            left.Y = displayBox.Top - 2 * wireInset;
            rite.Y = left.Y + cellVspace;

            // The loop starts at 1, so it runs maxRow - 1 times, once per gap between rows.
            for (int i = 1; i < maxRow; i++)
            {
                left.Y += cellHeight + cellVspace;
                rite.Y += cellHeight + cellVspace;
                // Blue is drawn one pixel right of the edge and red one pixel left. The two
                // segments overlap in y (Top+100 to Top+122 for the first gap), so without the
                // offset one would cover the other. Each X shift is undone after its draw.
                left.X += 1;
                rite.X += 1;
                gr.DrawLine(bluepen, left, rite);
                left.X -= 1;
                rite.X -= 1;
                // left and rite move by different amounts because red starts at the gap's red line
                // (10 px lower) but ends a full cell height lower. The matching subtraction below
                // restores the blue positions for the next gap.
                left.Y += cellVspace - 2 * wireInset;
                rite.Y += cellHeight - 2 * wireInset;
                left.X -= 1;
                rite.X -= 1;
                gr.DrawLine(redpen, left, rite);
                left.X += 1;
                rite.X += 1;
                left.Y -= cellVspace - 2 * wireInset;
                rite.Y -= cellHeight - 2 * wireInset;
            }

            // Right-edge segments sit at x = Left + 832. They start at the first row's wires and
            // reach the first gap's lines, so each row's right end connects to the gap lines that
            // the left edge carries down to the next row.
            left.X = displayBox.Left + cellHspace + maxCol * (cellHspace + cellWidth);
            rite.X = displayBox.Left + cellHspace + maxCol * (cellHspace + cellWidth);
            left.Y = displayBox.Top + wireInset;
            rite.Y = left.Y + cellHeight;

            // For each gap: blue runs from the row's series wire (Top+11) down to the gap's blue
            // line (Top+91), then red from the row's shunt wire (Top+69) to the gap's red line
            // (Top+101), with the same one-pixel offsets. The final += 112 moves down to the next
            // row.
            for (int i = 0; i < maxRow - 1; i++)
            {
                left.X += 1;
                rite.X += 1;
                gr.DrawLine(bluepen, left, rite);
                left.X -= 1;
                rite.X -= 1;
                left.Y += cellHeight - 2 * wireInset;
                rite.Y += cellVspace - 2 * wireInset;
                left.X -= 1;
                rite.X -= 1;
                gr.DrawLine(redpen, left, rite);
                left.X += 1;
                rite.X += 1;
                left.Y -= cellHeight - 2 * wireInset;
                rite.Y -= cellVspace - 2 * wireInset;
                left.Y += cellHeight + cellVspace;
                rite.Y += cellHeight + cellVspace;
            }

            //define number for start of each tile
            Point startNum = new Point(displayBox.Left, displayBox.Top + cellHeight / 2 - 6);
            // The StringBuilder is reused for every label and emptied by setting Length to 0.
            StringBuilder outString = new StringBuilder();
            // Labels run along each row's gaps, and each row's last label is repeated as the next
            // row's first. The four rows are numbered 0-6, 6-12, 12-18 and 18-24.
            int TileNumber = 0;

            // Short series and shunt wire pieces fill the 16 px gap before each cell, at the
            // cell's own wire heights (Top+11 and Top+69 in the first row).
            Point SeriesLeft = new Point(displayBox.Left, displayBox.Top + wireInset);
            Point SeriesRite = new Point(displayBox.Left + cellHspace, displayBox.Top + wireInset);

            Point ShuntLeft = new Point(displayBox.Left, displayBox.Top + cellHeight - wireInset);
            Point ShuntRite = new Point(displayBox.Left + cellHspace, displayBox.Top + cellHeight - wireInset);


            // The font is disposed by the using block; the brush is the shared Brushes.Gray and is
            // not disposed.
            using (Font fnt = new Font(FontFamily.GenericSansSerif, 10))
            {
                for (int i = 0; i < maxRow; i++)
                {
                    // j runs up to maxCol inclusive, so each row gets 7 labels and 7 short wire
                    // pairs. There is one in each of the 6 gaps before a cell and one in the gap
                    // after the last cell, at x = Left + 816.
                    for (int j = 0; j <= maxCol; j++)
                    {
                        // draw cell number
                        outString.Append(TileNumber.ToString());
                        // Each label is drawn at the gap's left edge, half a cell down less 6 px
                        // (Top+34 in the first row).
                        gr.DrawString(outString.ToString(), fnt, greybrush, startNum);
                        TileNumber++;
                        outString.Length = 0;
                        startNum.X += cellWidth + cellHspace;

                        //draw short wires to tiles
                        gr.DrawLine(bluepen, SeriesLeft, SeriesRite);
                        gr.DrawLine(redpen, ShuntLeft, ShuntRite);
                        SeriesLeft.X += cellWidth + cellHspace;
                        SeriesRite.X += cellWidth + cellHspace;
                        ShuntLeft.X += cellWidth + cellHspace;
                        ShuntRite.X += cellWidth + cellHspace;
                    }
                    TileNumber--;  // compensate for extra end count
                    // line scan reset
                    startNum.X = displayBox.Left;
                    // Every position returns to the left edge and moves down one row pitch (112
                    // px) before the next row.
                    startNum.Y += cellHeight + cellVspace;

                    SeriesLeft.X = displayBox.Left;
                    SeriesRite.X = displayBox.Left + cellHspace;
                    ShuntLeft.X = displayBox.Left;
                    ShuntRite.X = displayBox.Left + cellHspace;

                    SeriesLeft.Y += cellHeight + cellVspace;
                    SeriesRite.Y += cellHeight + cellVspace;
                    ShuntLeft.Y += cellHeight + cellVspace;
                    ShuntRite.Y += cellHeight + cellVspace;
                }
            }
            greypen.Dispose();
            bluepen.Dispose();
            redpen.Dispose();
        }

        /// <summary>
        /// Draws tiles in list order into the grid cells, row by row. It uses the same box geometry
        /// as HitSelect, so list order is cell order.
        /// </summary>
        public static void NetElementDraw(Graphics gr, List<Tile> tileset)
        {
            // The first cell box is at (LeftMargin + 16, TopMargin) = (26, 10), matching the first
            // cell that BackgroundNetDraw outlines.
            Rectangle tileBox = new Rectangle(LeftMargin + cellHspace, TopMargin, cellWidth, cellHeight);
            int j = 0;
            foreach(Tile rect in tileset)
            {
                rect.Draw(gr,tileBox);
                tileBox.X += cellWidth + cellHspace;
                j++;
                // After every maxCol tiles the box wraps to the next row. For example, index 7
                // lands at (162, 122), which is row 1, column 1.
                if ((j % maxCol) == 0)
                {
                    tileBox.X = LeftMargin + cellHspace;
                    tileBox.Y += cellHeight+cellVspace;
                }
            }
        }

        // return true if some selection is made
        public static bool HitSelect(MouseEventArgs e, List<Tile> tileset)
        {
            // Walks the tiles with the same row-major boxes as NetElementDraw, so the tile tested
            // at each box is the one drawn there.
            Rectangle tileBox = new Rectangle(LeftMargin + cellHspace, TopMargin, cellWidth, cellHeight);
            bool hitSomething = false;
            int columnCount = 0;

            foreach (Tile rect in tileset)
            {
                // Box edges are inclusive. Because cells are separated by 16 and 32 px gaps, at
                // most one box can contain the click.
                if (e.X >= tileBox.X && e.X <= tileBox.X + tileBox.Width &&
                     e.Y >= tileBox.Y && e.Y <= tileBox.Y + tileBox.Height)
                {
                    rect.Select = true;
                    hitSomething = true;
                }
                else
                {
                    // A tile losing its selection also counts as a change. The result is therefore
                    // true when a tile is hit or an earlier selection is cleared; a click in a gap
                    // with nothing selected returns false.
                    if (rect.Select)
                    {
                        hitSomething = true;
                    }
                    rect.Select = false;
                }

                tileBox.X += cellWidth + cellHspace;
                columnCount++;
                if ((columnCount % maxCol) == 0)
                {
                    tileBox.X = LeftMargin + cellHspace;
                    tileBox.Y += cellHeight + cellVspace;
                }
            }
            return hitSomething;
        }

        /// <summary>
        /// Returns the position of the first tile whose Select flag is set, or -1 when none is set,
        /// including for an empty list.
        /// </summary>
        public static int SelectedIndex(List<Tile> tileset)
        {
            //determines which tile is selected in a tileset 
            //returns -1 if none selected
            // otherwise index of tile
            int index = 0;
            foreach (Tile rect in tileset)
            {
                if (rect.Select)
                {
                    return index;
                }
                index++;
            }

            return -1;
        }

        /// <summary>
        /// Same scan as SelectedIndex, but returns the tile itself, or null when none is selected.
        /// </summary>
        public static Tile SelectedTile(List<Tile> tileset)
        {
            //determines which tile is selected in a tileset 
            //returns the first selected tile
            //if none selected, return null

            foreach (Tile rect in tileset)
            {
                if (rect.Select)
                {
                    return rect;
                }
            }
            return null;
        }

        /// <summary>
        /// Reads a Touchstone two-port file into tile.ParamList, replacing the points it held.
        /// Returns false on a type mismatch or bad data.
        /// </summary>
        public static bool ReadS2PFile(Tile tile, String fileSpec)
        {
            /*
             * assumes parameter members of tile have been initialized
             * assumes tile.ParamList has already been created
             * clears & builds parameter list text from file
             * assigns tile reference resistance from file
             */

            String netString = null;
            // Tokens are split on spaces and tabs with empty entries removed, so runs of
            // whitespace between columns are accepted.
            String[] splitter = new String[2] { " ", "\t" };
            String[] item;

            //frequency units
            int FrequencyScale = 0;

            //network type
            NetworkType fileNetType = NetworkType.Empty;

            // parameter format is MA, RI, or DB
            String parameterFormat = null;

            //open stream reader and retrieve lines while building the parameter list
            using (StreamReader file = new StreamReader(fileSpec, Encoding.ASCII))
            {
                // find and parse option line in s2p file that is not a commented line
                // starting with "#"
                while (!file.EndOfStream)
                {
                    // Every line before the first one that starts with '#' after trimming is
                    // skipped, whatever it holds.
                    netString = file.ReadLine();
                    netString = netString.Trim();

                    //find first uncommented option line start
                    if (netString.StartsWith("#"))
                    {
                        break;
                    }
                }

                // a file with no option line names no units, type or format
                if (netString == null || !netString.StartsWith("#"))
                {
                    // Reached when the file is empty or has no '#' line; netString is then null or
                    // holds the last line read.
                    MessageBox.Show("Error - no option line (#) in S2P file.", "Data format error in s2p file - cannot continue",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }

                // parse the option line
                item = netString.Split(splitter, StringSplitOptions.RemoveEmptyEntries);

                //extract frequency scaling parameters
                if (item[1].Equals("GHz", StringComparison.CurrentCultureIgnoreCase))
                {
                    // The option line needs at least six tokens. For '# GHz S MA R 50', item[1] =
                    // 'GHz' gives a scale of 1e9, item[2] = 'S', item[3] = 'MA' and item[5] =
                    // '50'. Units and type letters are matched ignoring case, and any unit word
                    // other than these four leaves the scale at 0.
                    FrequencyScale = 1000000000;
                }
                if (item[1].Equals("MHz", StringComparison.CurrentCultureIgnoreCase))
                {
                    FrequencyScale = 1000000;
                }
                if (item[1].Equals("KHz", StringComparison.CurrentCultureIgnoreCase))
                {
                    FrequencyScale = 1000;
                }
                if (item[1].Equals("Hz", StringComparison.CurrentCultureIgnoreCase))
                {
                    FrequencyScale = 1;
                }

                // extract network type from file to compare with current tile
                // error if not same
                if (item[2].Equals("S", StringComparison.CurrentCultureIgnoreCase))
                {
                    // A type letter other than S, Z or Y leaves fileNetType as Empty, which then
                    // matches only a tile whose type is Empty.
                    fileNetType = NetworkType.Sparam;
                }
                if (item[2].Equals("Z", StringComparison.CurrentCultureIgnoreCase))
                {
                    fileNetType = NetworkType.Zparam;
                }
                if (item[2].Equals("Y", StringComparison.CurrentCultureIgnoreCase))
                {
                    fileNetType = NetworkType.Yparam;
                }
                // The type check runs before ParamList is cleared, so a mismatched file leaves the
                // tile's existing points and reference resistance unchanged.
                if (fileNetType != tile.BlockType)
                {
                    StringBuilder mismatchString = new StringBuilder();
                    mismatchString.AppendFormat("Error - tile type does not match S2P file type.\n\r" +
                        "Tile type:\t\t\t{0} \n\rS2P file format character:\t{1}",
                        tile.BlockType, item[2]);
                    MessageBox.Show(mismatchString.ToString(), "Format mismatch", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }

                //extract parameter format DB,MA,RI from file
                parameterFormat = item[3].ToUpper();

                // get reference resistance from file
                tile.ReferenceResistance = Convert.ToDouble(item[5]);

                tile.ParamList.Clear();

                //get the first data line from the s2p file
                netString = file.ReadLine();

                // read rest of lines until end of file
                // each line built into a parameter set instance
                // parameters from the file are converted to RI before storage if needed

                while (netString != null)
                {
                    // Blank lines and lines starting with '!' are skipped. Any other line must
                    // hold at least nine tokens.
                    netString = netString.Trim();
                    if (netString.Length > 0 && !netString.StartsWith("!"))
                    {
                        // split out deatils
                        item = netString.Split(splitter, StringSplitOptions.RemoveEmptyEntries);

                        //pack line into fixed list for processing
                        //RI and MA are complex numbers, DB is 20*Log10|complex|
                        ParameterSet point = new ParameterSet();
                        //frequency
                        try
                        {
                            //convert frequency
                            point.frequency = Convert.ToDouble(item[0]) * FrequencyScale;

                            //convert DB
                            if (String.Compare(parameterFormat, "DB", false) == 0)
                            {
                                // Each data line lists the frequency, then value pairs for
                                // elements 11, 21, 12 and 22, the usual Touchstone two-port order;
                                // so item[3..4] go to P21C and item[5..6] to P12B. A DB pair
                                // becomes real and imaginary parts: for '-6.02 90', magnitude =
                                // 10^(-6.02/20) ≈ 0.5, and the 90° angle gives about 0 + j0.5.
                                double magnitude;
                                double degrees;

                                // P11A
                                magnitude = Math.Pow(10, Convert.ToDouble(item[1]) / 20);
                                // Angles are read in degrees and converted to radians before Cos
                                // and Sin.
                                degrees = Math.PI / 180 * Convert.ToDouble(item[2]);
                                point.P11A.real = magnitude * Math.Cos(degrees);
                                point.P11A.imag = magnitude * Math.Sin(degrees);

                                // P21C
                                magnitude = Math.Pow(10, Convert.ToDouble(item[3]) / 20);
                                degrees = Math.PI / 180 * Convert.ToDouble(item[4]);
                                point.P21C.real = magnitude * Math.Cos(degrees);
                                point.P21C.imag = magnitude * Math.Sin(degrees);

                                // P12B
                                magnitude = Math.Pow(10, Convert.ToDouble(item[5]) / 20);
                                degrees = Math.PI / 180 * Convert.ToDouble(item[6]);
                                point.P12B.real = magnitude * Math.Cos(degrees);
                                point.P12B.imag = magnitude * Math.Sin(degrees);

                                // P22D
                                magnitude = Math.Pow(10, Convert.ToDouble(item[7]) / 20);
                                degrees = Math.PI / 180 * Convert.ToDouble(item[8]);
                                point.P22D.real = magnitude * Math.Cos(degrees);
                                point.P22D.imag = magnitude * Math.Sin(degrees);
                            } // end DB

                            // Convert MA to RI
                            if (String.Compare(parameterFormat, "MA", false) == 0)
                            {
                                // An MA pair holds a linear magnitude, so only the angle needs
                                // converting; '0.5 90' gives the same point as the DB example.
                                double magnitude;
                                double degrees;

                                // P11A
                                magnitude = Convert.ToDouble(item[1]);
                                degrees = Math.PI / 180 * Convert.ToDouble(item[2]);
                                point.P11A.real = magnitude * Math.Cos(degrees);
                                point.P11A.imag = magnitude * Math.Sin(degrees);

                                // P21C
                                magnitude = Convert.ToDouble(item[3]);
                                degrees = Math.PI / 180 * Convert.ToDouble(item[4]);
                                point.P21C.real = magnitude * Math.Cos(degrees);
                                point.P21C.imag = magnitude * Math.Sin(degrees);

                                // P12B
                                magnitude = Convert.ToDouble(item[5]);
                                degrees = Math.PI / 180 * Convert.ToDouble(item[6]);
                                point.P12B.real = magnitude * Math.Cos(degrees);
                                point.P12B.imag = magnitude * Math.Sin(degrees);

                                // P22D
                                magnitude = Convert.ToDouble(item[7]);
                                degrees = Math.PI / 180 * Convert.ToDouble(item[8]);
                                point.P22D.real = magnitude * Math.Cos(degrees);
                                point.P22D.imag = magnitude * Math.Sin(degrees);
                            } // end MA

                            // extract RI
                            if (String.Compare(parameterFormat, "RI", false) == 0)
                            {
                                // RI pairs are stored exactly as read.
                                point.P11A.real = Convert.ToDouble(item[1]);
                                point.P11A.imag = Convert.ToDouble(item[2]);

                                point.P21C.real = Convert.ToDouble(item[3]);
                                point.P21C.imag = Convert.ToDouble(item[4]);

                                point.P12B.real = Convert.ToDouble(item[5]);
                                point.P12B.imag = Convert.ToDouble(item[6]);

                                point.P22D.real = Convert.ToDouble(item[7]);
                                point.P22D.imag = Convert.ToDouble(item[8]);
                            } // end RI
                        }
                        catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
                        {
                            //debug display a formatting error
                            StringBuilder outString = new StringBuilder("Input line from s2p file: \n\r");
                            // Lists every token of the failing line. A FormatException covers
                            // non-numeric text, and an IndexOutOfRangeException covers a line with
                            // fewer than nine tokens.
                            for (int i = 0; i < item.Length; i++)
                            {
                                outString.AppendFormat("   parameter {0}:\t {1}\n\r", i, item[i]);
                            }
                            MessageBox.Show(outString.ToString(), "Data format error in s2p file - cannot continue",
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return false;
                        }

                        // When the format is none of DB, MA or RI, no branch fills the parameters,
                        // and the point is added with only its frequency set.
                        tile.ParamList.Add(point);
                    }
                    // get next line
                    netString = file.ReadLine();
                }
                // Reached at end of file. The using block closes the StreamReader on every return
                // path.
                return true;
            }
        }  // end of S2P file read

        // detailed network element extraction
         public ParameterSet ExtractABCD(double Frequency, bool LastTile)
        {
            //find 4 ABCD parameters of the network for the specific frequency.
            // fixed network calculated directly.
            // interpolation networks calculated from
            // a Frequency dependent ABCD paramter set linearly interpolated from low and high frequencies,
            //   or directly in the case where the exact frequency is in the file

            // matrix parameters usually normalized by lab line Z
            Complex Zo = new Complex(ReferenceResistance);

            // Returns this tile's ABCD matrix at one frequency. P0..P3 receive A, B, C and D from
            // the branch that matches BlockType, and are packed into a new ParameterSet at the
            // end.
            double inductorSusceptance;
            double capacitorImag;
            double inductorReactance;
            double Result;

            double ResistOhms;
            Complex Admittance = new Complex();
            Complex Impedance = new Complex();
            Complex P0 = new Complex();
            Complex P1 = new Complex();
            Complex P2 = new Complex();
            Complex P3 = new Complex();

            // Any ArgumentException raised in the branches is caught below and turned into an
            // identity matrix marked with frequency -1. This includes the
            // ArgumentOutOfRangeException that FindInterpolate raises on an empty ParamList.
            try
            {
                //create the ABCD parameters for each type of network

                // 1) ABCD ---use as is
                if (BlockType == NetworkType.ABCDparam)
                {
                    ParameterSet localSet;
                    // A Fixed tile uses the edited FixedParam values; any other ParamType takes a
                    // point interpolated from ParamList at this frequency.
                    if (ParamType == ParameterType.Fixed)
                    {
                        localSet = FixedParam;
                    }
                    else
                    {
                        localSet = FindInterpolate(Frequency);
                    }
                    // ABCD data is used without scaling: P12B is B and P21C is C.
                    P0 = localSet.P11A;
                    P1 = localSet.P12B;
                    P2 = localSet.P21C;
                    P3 = localSet.P22D;
                }

                // 2) Zmatrix
                else if (BlockType == NetworkType.Zparam)
                {
                    ParameterSet localSet;
                    if (ParamType == ParameterType.Fixed)
                    {
                        localSet = FixedParam;
                    }
                    else
                    {
                        localSet = FindInterpolate(Frequency);
                    }
                    // Z data is treated as normalized and scaled up by the reference resistance,
                    // through ParameterSet's multiply operator, before conversion.
                    localSet = Zo * localSet;

                    // A tile that is not last uses the standard Z to ABCD conversion A = Z11/Z21,
                    // B = det(Z)/Z21, C = 1/Z21, D = Z22/Z21, which needs Z21 to be nonzero.
                    if (!LastTile)
                    {
                        Complex det = localSet.P11A * localSet.P22D - localSet.P12B * localSet.P21C;
                        P0 = localSet.P11A / localSet.P21C;
                        P1 = det / localSet.P21C;
                        P2 = Complex.One / localSet.P21C;
                        P3 = localSet.P22D / localSet.P21C;
                    }
                    else
                    {
                        // last in list, to prevent a divide by zero
                        P0 = Complex.One;
                        P1 = Complex.Zero;
                        // The last tile is treated as a one-port load: only Z11 is used, as a
                        // shunt impedance, so C = 1/Z11. With Z11 = 50 ohms after scaling, C =
                        // 0.02.
                        P2 = Complex.One / localSet.P11A;
                        P3 = Complex.One;
                    }
                }

                // 3) Ymatrix
                else if (BlockType == NetworkType.Yparam)
                {
                    ParameterSet localSet;
                    if (ParamType == ParameterType.Fixed)
                    {
                        localSet = FixedParam;
                    }
                    else
                    {
                        localSet = FindInterpolate(Frequency);
                    }
                    // Y data is scaled down by the reference resistance, the inverse of the Z
                    // case.
                    localSet = localSet / Zo;

                    if (!LastTile)
                    {
                        // A tile that is not last uses the standard Y to ABCD conversion A =
                        // -Y22/Y21, B = -1/Y21, C = -det(Y)/Y21, D = -Y11/Y21, which needs Y21 to
                        // be nonzero.
                        Complex det = localSet.P11A * localSet.P22D - localSet.P12B * localSet.P21C;
                        P0 = -localSet.P22D / localSet.P21C;
                        P1 = -Complex.One / localSet.P21C;
                        P2 = -det / localSet.P21C;
                        P3 = -localSet.P11A / localSet.P21C;
                    }
                    else
                    {
                        // last in list, to prevent a divide by zero
                        P0 = Complex.One;
                        P1 = Complex.Zero;
                        // For the last tile only Y11 is used, as a shunt admittance to ground.
                        P2 = localSet.P11A;
                        P3 = Complex.One;
                    }
                }

                // 4) Sparam
                else if (BlockType == NetworkType.Sparam)
                {
                    ParameterSet localSet;
                    if (ParamType == ParameterType.Fixed)
                    {
                        localSet = FixedParam;
                    }
                    else
                    {
                        localSet = FindInterpolate(Frequency);
                    }
                    // S data is not rescaled. The reference resistance enters as Zo, multiplying B
                    // and dividing C, in the usual S to ABCD conversion with denominator 2*S21.
                    if (!LastTile)
                    {
                        P0 = ((Complex.One + localSet.P11A) * (Complex.One - localSet.P22D) +
                            localSet.P12B * localSet.P21C) /
                            (Complex.Two * localSet.P21C);
                        P1 = Zo * (((Complex.One + localSet.P11A) * (Complex.One + localSet.P22D) -
                            localSet.P12B * localSet.P21C) /
                            (Complex.Two * localSet.P21C));
                        P2 = ((Complex.One - localSet.P11A) * (Complex.One - localSet.P22D) -
                            localSet.P12B * localSet.P21C) /
                            (Complex.Two * localSet.P21C) / Zo;
                        P3 = ((Complex.One - localSet.P11A) * (Complex.One + localSet.P22D) +
                            localSet.P12B * localSet.P21C) /
                            (Complex.Two * localSet.P21C);
                    }
                    else
                    {
                        // last in list, to prevent a divide by zero
                        P0 = Complex.One;
                        P1 = Complex.Zero;
                        // For the last tile, S11 becomes a load impedance Z = R(1+S11)/(1-S11)
                        // placed in shunt. With R = 50 and S11 = 1/3, Z = 50*(4/3)/(2/3) = 100
                        // ohms, so C = 0.01.
                        P2 = Complex.One /
                            (new Complex(ReferenceResistance) * (Complex.One + localSet.P11A) / (Complex.One - localSet.P11A));
                        P3 = Complex.One;
                    }
                }

                //5) CablestubTermination
                else if ((BlockType == NetworkType.SeriesTL) || (BlockType == NetworkType.ShuntStub) ||
                    (BlockType == NetworkType.SeriesStub))
                {
                    // For line and stub types, R_Zreal_TrRatio and CableZimag form the complex
                    // characteristic impedance, LuHy_VF is the velocity factor and Cpf_LenMeters
                    // the length.
                    Complex Zo_line = new Complex(R_Zreal_TrRatio, CableZimag);
                    Complex Yo_line = Complex.One / Zo_line;

                    // frequency dependent loss per meter
                    double loss = CableSet.LossDB(Frequency, Cpf_LenMeters, Cablek1Freq_TransfK, Cablek2sqrtFreq);

                    // convert from dB
                    double dBPerNeper = 10 * Math.Log10(Math.E * Math.E);
                    // dBPerNeper is 10*log10(e^2) = 20*log10(e) ≈ 8.686, so the dB loss from
                    // CableSet.LossDB for this length becomes nepers, the real part of gammaD.
                    loss = loss / dBPerNeper;


                    // frequency dependent Beta
                    double speedOfLight = 2.99792458e8;
                    // Beta is the phase length in radians, 2*pi*f*length/(c*VF). For 100 MHz, 1 m
                    // and VF 0.66 it is about 3.18 rad.
                    double Beta = 2 * Math.PI * Frequency * Cpf_LenMeters / (speedOfLight * LuHy_VF);

                    // gamma*d complex product
                    Complex gammaD = new Complex(loss, Beta);

                    if (BlockType == NetworkType.SeriesTL)
                    {
                        // A uniform line: A = D = cosh(gammaD), B = Zo*sinh(gammaD), C =
                        // sinh(gammaD)/Zo.
                        P0 = Complex.Cosh(gammaD);
                        P1 = Zo_line * Complex.Sinh(gammaD);
                        P2 = Yo_line * Complex.Sinh(gammaD);
                        P3 = P0;
                    }

                    if (BlockType == NetworkType.ShuntStub)
                    {
                        // generalized stub termination to RLC f-dependent component

                        Complex TermZ = ComputeStubTermZ(StubTermR, StubTermLuHy, StubTermCpF, Frequency);
                        // Input impedance of the line ended in TermZ; with a short (TermZ = 0) it
                        // reduces to Zo*tanh(gammaD). The shunt stub then appears as the
                        // admittance C = 1/Zin.
                        Complex Zin = Zo_line * (TermZ + Zo_line * Complex.Tanh(gammaD)) / (Zo_line + TermZ * Complex.Tanh(gammaD));
                        P0 = Complex.One;
                        P1 = Complex.Zero;
                        P2 = Complex.One / Zin;
                        P3 = Complex.One;
                    }

                    if (BlockType == NetworkType.SeriesStub)
                    {
                        // general termination that can be f-dependent complex RLC

                        Complex TermZ = ComputeStubTermZ(StubTermR, StubTermLuHy, StubTermCpF, Frequency);
                        Complex Zin = Zo_line * (TermZ + Zo_line * Complex.Tanh(gammaD)) / (Zo_line + TermZ * Complex.Tanh(gammaD));
                        P0 = Complex.One;
                        // The series stub puts the same Zin in the series arm, B = Zin.
                        P1 = Zin;
                        P2 = Complex.Zero;
                        P3 = Complex.One;
                    }
                }

                // 6 univeral lumped elements, referred to as if loaded on an MxN line in a real world implementation

                else if (BlockType == NetworkType.SeriesZparRLC)
                {
                    // SeriesZparRLC treats R, L and C as in parallel: conductance 1/R, susceptance
                    // -1/(wL) with L in uH, and wC with C in pF. A zero R or L drops that element
                    // instead of dividing by zero.
                    ResistOhms = R_Zreal_TrRatio;
                    if (ResistOhms != 0)
                    {
                        ResistOhms = 1 / ResistOhms;
                    }
                    else
                    {
                        ResistOhms = 0;
                    }

                    if (LuHy_VF != 0.0)
                    {
                        // For 10 MHz and L = 1 uH, the susceptance is -1e6/(2*pi*1e7*1) ≈ -0.0159
                        // S.
                        inductorSusceptance = -1e6 / (2 * Math.PI * Frequency * LuHy_VF);
                    }
                    else
                    {
                        inductorSusceptance = 0.0;
                    }
                    // Capacitive susceptance is wC, with C converted from pF by the 1e12 factor.
                    capacitorImag = 2 * Math.PI * Frequency * Cpf_LenMeters / 1e12;
                    Result = capacitorImag + inductorSusceptance;

                    Admittance.real = ResistOhms;
                    Admittance.imag = Result;
                    // The summed admittance is inverted into the series arm; R = 50 with L = C = 0
                    // gives Y = 0.02 and B = 50 ohms.
                    Impedance = Complex.One / Admittance;
                    P0 = Complex.One;
                    P1 = Impedance;
                    P2 = Complex.Zero;
                    P3 = Complex.One;

                }

                else if (BlockType == NetworkType.SeriesZserRLC)
                {
                    ResistOhms = R_Zreal_TrRatio;
                    // SeriesZserRLC treats R, L and C as in series: Z = R + j(wL - 1/(wC)). At 10
                    // MHz, 1 uH gives +62.8 ohms and 100 pF about -159.2 ohms.
                    inductorReactance = 2 * Math.PI * Frequency * LuHy_VF / 1e6;

                    // A zero capacitance adds no reactance, so it acts as a short, not an open
                    // series capacitor.
                    if (Cpf_LenMeters != 0)
                    {
                        capacitorImag = -1 / (2 * Math.PI * Frequency * Cpf_LenMeters / 1e12);
                    }
                    else
                    {
                        capacitorImag = 0;
                    }

                    Result = inductorReactance + capacitorImag;

                    P0 = Complex.One;
                    P1 = new Complex(ResistOhms, Result);
                    P2 = Complex.Zero;
                    P3 = Complex.One;
                }

                else if (BlockType == NetworkType.ShuntYparRLC)
                {
                    // Same parallel admittance as SeriesZparRLC, but placed directly in the shunt
                    // arm (C = Y) without inversion.
                    ResistOhms = R_Zreal_TrRatio;
                    if (ResistOhms != 0)
                    {
                        ResistOhms = 1 / ResistOhms;
                    }
                    else
                    {
                        ResistOhms = 0;
                    }

                    if (LuHy_VF != 0.0)
                    {
                        inductorSusceptance = -1e6 / (2 * Math.PI * Frequency * LuHy_VF);
                    }
                    else
                    {
                        inductorSusceptance = 0.0;
                    }
                    capacitorImag = 2 * Math.PI * Frequency * Cpf_LenMeters / 1e12;
                    Result = inductorSusceptance + capacitorImag;

                    Admittance.real = ResistOhms;
                    Admittance.imag = Result;
                    P0 = Complex.One;
                    P1 = Complex.Zero;
                    P2 = Admittance;
                    P3 = Complex.One;
                }

                else if (BlockType == NetworkType.ShuntYserRLC)
                {
                    // Same series impedance as SeriesZserRLC, inverted into an admittance for the
                    // shunt arm.
                    ResistOhms = R_Zreal_TrRatio;
                    inductorReactance = 2 * Math.PI * Frequency * LuHy_VF / 1e6;

                    if (Cpf_LenMeters != 0)
                    {
                        capacitorImag = -1 / (2 * Math.PI * Frequency * Cpf_LenMeters / 1e12);
                    }
                    else
                    {
                        capacitorImag = 0;
                    }

                    Result = inductorReactance + capacitorImag;

                    Impedance.real = ResistOhms;
                    Impedance.imag = Result;

                    // With R, L and C all zero the impedance is zero, and the admittance is
                    // whatever Complex division yields for 1/0.
                    Admittance = Complex.One / Impedance;

                    P0 = Complex.One;
                    P1 = Complex.Zero;
                    P2 = Admittance;
                    P3 = Complex.One;
                }

                // 7) Transformer

                else if (BlockType == NetworkType.Transformer)
                {
                    // use formula from ARRL ref "Transformers" chapter
                    // to simulate non-radiating ideal transformer
                    // N = turns ratio Np/Ns = sqrt(Lp/Ls)
                    // L = primary inductance
                    // k = coupling coefficient (k=1 ideal)
                    // w = 2*pi*freq
                    //
                    // magnetizing inductor:
                    //        Lm = k*L
                    //Z11 = j*w*(L-Lm)
                    //Z12 = j*w*(L/N-Lm)
                    //Z21 = j*w*(L/N-Lm)
                    //Z22 = j*w*(L/N^2-Lm)
                    //
                    // ideal 2-port Z parameter using magnetizing inductor:
                    // Z11 = j*w*(L-Lm)
                    // Z12 = j*w*(L/N-Lm) + j*w*(L-Lm)*(L/N-Lm)/Lm
                    // Z21 = j*w*(L/N-Lm)
                    // Z22 = j*w*(L/N^2-Lm) + j*w*(L/N-Lm)*(L/N-Lm)/Lm
                    //
                    // 2-port ABCD conversion from Z
                    // A = 1 + j*w*(L-Lm)/(j*w*Lm) = 1+(L-Lm)/Lm
                    // B = General formula for determinant of Z
                    // C = 1/(j*w*Lm)
                    // D = 1+((L/N-Lm)/Lm) = 1+(L/N)/Lm - 1 = (L/N)/Lm

                    double MagnetizingLuHy = Cablek1Freq_TransfK * R_Zreal_TrRatio * LuHy_VF;
                    // The code reads Cablek1Freq_TransfK as k, R_Zreal_TrRatio as N and LuHy_VF as
                    // L in uH. That gives Lm = k*N*L and a second branch inductance of L*N^2.
                    double PrimaryLuHy = LuHy_VF;
                    double SecondaryLuHy = LuHy_VF * R_Zreal_TrRatio * R_Zreal_TrRatio;
                    double w = 2 * Math.PI * Frequency;

                    // Inductances are in uH, hence the 1e-6. Z11 and Z12 are the two series branch
                    // reactances, and ZLm is the shunt one.
                    Complex Z11 = new Complex(0, w * 1e-6 * (PrimaryLuHy - MagnetizingLuHy));
                    Complex Z12 = new Complex(0, w * 1e-6 * (SecondaryLuHy - MagnetizingLuHy));
                    Complex ZLm = new Complex(0, w * 1e-6 * (MagnetizingLuHy));

                    // These four lines form the ABCD matrix of a tee with series Z11, shunt ZLm
                    // and series Z12. With k = 1, N = 1 and L = 10 uH, Lm = 10 and Z11 = Z12 = 0,
                    // giving A = D = 1, B = 0 and C = 1/(jw*10 uH).
                    P0 = Complex.One + Z11 / ZLm; // (Lo - Lm) / Lm + 1;
                    P1 = Z11 + Z12 + Z11 * Z12 / ZLm;   // L*(1+k)/N;
                    P2 = Complex.One / ZLm;     // 1/(j*w*Lm);
                    P3 = Complex.One + Z12 / ZLm;
                }

                // 8) Open network, throughline (for puzzle)
                else if (BlockType == NetworkType.Empty)
                {
                    // An Empty cell passes signals straight through as the identity matrix.
                    P0 = Complex.One;
                    P1 = Complex.Zero;
                    P2 = Complex.Zero;
                    P3 = Complex.One;
                }

                else
                {
                    // Any network type not handled above ends here and is reported through the
                    // catch below.
                    throw new ArgumentException("Analyze: Invalid tile network type");
                }

                // universal ABCD membership
                ParameterSet point = new ParameterSet();
                // The result carries the requested frequency, which keeps it distinct from the -1
                // error marker.
                point.frequency = Frequency;
                point.P11A = P0;
                point.P12B = P1;
                point.P21C = P2;
                point.P22D = P3;

                return point;
            }
            catch (ArgumentException e)
            {
                // On error the user is told, and an identity matrix with frequency -1 is returned,
                // so the tile acts as a through connection if the result is still used.
                MessageBox.Show("Error calculating concatenated matrix transfer function: \n\r" + e.Message, "Analysis", MessageBoxButtons.OK, MessageBoxIcon.Error);
                ParameterSet point = new ParameterSet();
                point.frequency = -1.0;
                point.P11A = Complex.One;
                point.P12B = Complex.Zero;
                point.P21C = Complex.Zero;
                point.P22D = Complex.One;
                return point;
            }
        }

        /// <summary>
        /// Builds the stub's end load: series R + jwL, optionally shunted by C. For R = 50, L = 0
        /// and C = 10 pF at 100 MHz, Y = 0.02 + j0.00628 S before it is inverted.
        /// </summary>
        public static Complex ComputeStubTermZ(double stubTermR, double stubTermLuHy, double stubTermCpF, double frequency)
        {
            // compute series R+jX for stub termination
            if ((stubTermR == 0) && (stubTermLuHy == 0))
            {
                // R and L both zero return a short even when a capacitance is set, since a
                // capacitor in parallel with zero impedance changes nothing.
                return Complex.Zero;   // short termination
            }
            // L is in uH, hence the 1e-6.
            double X = 2 * Math.PI * frequency * stubTermLuHy * 1.0E-6;   // uH and Hz
            Complex Z = new Complex(stubTermR, X);
            // With no capacitance, the series R + jX is the whole load.
            if (stubTermCpF == 0)
            {
                return Z;
            }
            // have everything for a capacitor termination, so compute real part of Z
            Complex Y = Complex.One / Z;   // get Admittance
            // C is in pF. Adding wC to the admittance of the R-L branch puts the capacitor in
            // parallel with it.
            double B = 2 * Math.PI * frequency * stubTermCpF * 1.0E-12;   // pF and Hz
            Y = Y + new Complex(0, B);
            Z = Complex.One / Y;   // get impedance
            return Z;
        }

        /// <summary>
        /// Picks the two list points that bracket Frequency and lets ParameterSet.Interpolate blend
        /// them. It assumes ParamList is not empty and is sorted by ascending frequency.
        /// </summary>
        private ParameterSet FindInterpolate(double Frequency)
        {
            // find 2 frequencies to interpolate between, and interpolate 
            // the ABCD parameters to the specific frequency

            ParameterSet LowF = ParamList[0];
            // The defaults cover out-of-range requests: below the first point both bounds end as
            // the first point, and above the last both end as the last.
            ParameterSet HighF = ParamList[ParamList.Count - 1];

            foreach (ParameterSet p in ParamList)
            {
                // An exact match sets both bounds to that point.
                if (p.frequency == Frequency)
                {
                    LowF = p;
                    HighF = p;
                    break;  // exact - no need to interpolate
                }

                // LowF keeps moving up while points are below Frequency; the first point above it
                // sets HighF and ends the scan. With points at 100, 200 and 300 MHz and a request
                // for 250 MHz, LowF is 200 and HighF is 300.
                if (p.frequency < Frequency)
                {
                    LowF = p;
                }

                if (p.frequency > Frequency)
                {
                    HighF = p;
                    break;
                }
            }

            //interpolate
            return ParameterSet.Interpolate(LowF, HighF, Frequency);
        }
    }

} // end ABCDmatrix namespace
