/*
 * Draws one frame of the signal graph into a new bitmap and puts it into a PictureBox. DispGraph
 * creates the bitmap. DispAuxLine paints the black background, axes and grid, and DispDataLine
 * then draws the samples over them. DispGraph then swaps the new bitmap in and disposes the old
 * image. The vertical grid lines are shifted by the device's current graph position. Drawing the
 * data also records the current receive sequence as shown.
 */
using System.Windows.Forms;
using System.Drawing;

using EmgEyeBLE.BLE;

namespace EmgEyeBLE.Graph
{
    class ClassGraphDisp
    {
        private void DispDataLine(ref PictureBox Pic, ref Graphics Graphic, ref ClassLinkSturct.DevInfo stDev)
        {
            // The pen is created on every redraw and disposed after it.
            Pen pen = new Pen(Color.Yellow, 1f);

            // Each sample is joined to the next, so GRAPH_MAX samples give GRAPH_MAX-1 segments. X
            // is Width*i/GRAPH_MAX, and y is flipped so that 0 lands on the bottom edge and
            // VALUE_MAX on the top. Multiplying before dividing keeps integer precision; if Width
            // were 400 and GRAPH_MAX 200, sample 10 would sit at x 20.
            for(int iCnt = 0; iCnt < LinkDef.GRAPH_MAX - 1; ++iCnt)
            {
                Graphic.DrawLine(pen,
                                 Pic.Width * iCnt / LinkDef.GRAPH_MAX, Pic.Height - (stDev.Recv.Graph.Data[iCnt] * Pic.Height / LinkDef.VALUE_MAX),
                                 Pic.Width * (iCnt + 1) / LinkDef.GRAPH_MAX, Pic.Height - (stDev.Recv.Graph.Data[iCnt + 1] * Pic.Height / LinkDef.VALUE_MAX));
            }

            pen.Dispose();

            // Through the ref parameter, the caller's record notes that sequence Now has been
            // drawn.
            stDev.Recv.Seq.Prev = stDev.Recv.Seq.Now;
     }

        private void DispAuxLine(ref PictureBox Pic, ref Graphics Graphic, int iBasePos)
        {

            Pen penAxis  = new Pen(Color.Lime     , 5f);
            Pen penDiv   = new Pen(Color.Lime     , 1f);
            Pen penOffst = new Pen(Color.Fuchsia, 1f);

            /* 背景色黒 */
            Graphic.Clear(Color.Black);

            /* 座標軸 */
            Graphic.DrawLine(penAxis, 0, 0         , 0           , Pic.Height);
            Graphic.DrawLine(penAxis, 0, Pic.Height, Pic.Width, Pic.Height);

            /* X軸の目盛 */
            for(int iCnt = 1; iCnt < LinkDef.XLINE_DIV_CNT + 1; ++iCnt)
            {                
                // Grid line i sits at Width*i/XLINE_DIV_CNT, moved left by the share of the width
                // that Graph.Pos covers, so the grid moves with the write position. Lines shifted
                // past the left edge fall outside the bitmap.
                Graphic.DrawLine(penDiv,
                                 Pic.Width * iCnt / LinkDef.XLINE_DIV_CNT - Pic.Width * iBasePos / LinkDef.GRAPH_MAX, 0,
                                 Pic.Width * iCnt / LinkDef.XLINE_DIV_CNT - Pic.Width * iBasePos / LinkDef.GRAPH_MAX, Pic.Height);
            }

            /* Y軸の目盛 */
            for(int iCnt = 0; iCnt < LinkDef.YLINE_DIV_CNT; ++iCnt)
            {
                // The line at index 2, the third from the top, is drawn in fuchsia as the offset
                // reference.
                if(iCnt == 2)
                {
                    Graphic.DrawLine(penOffst, 0, Pic.Height * iCnt / LinkDef.YLINE_DIV_CNT, Pic.Width, Pic.Height * iCnt / LinkDef.YLINE_DIV_CNT);
                }
                else
                {
                    Graphic.DrawLine(penDiv, 0, Pic.Height * iCnt / LinkDef.YLINE_DIV_CNT, Pic.Width, Pic.Height * iCnt / LinkDef.YLINE_DIV_CNT);
                }
            }

            penAxis.Dispose();
            penDiv.Dispose();
            penOffst.Dispose();
        }

        public void DispGraph(ref PictureBox Pic, ref ClassLinkSturct.DevInfo stDev)
        {
            Bitmap bmp;

            // A Bitmap cannot be created with a zero width or height, so nothing is drawn in that
            // case.
            if((0 == Pic.Width) || (0 == Pic.Height))
            {
                return;
            }

            bmp = new Bitmap(Pic.Width, Pic.Height);

            Graphics graphics = Graphics.FromImage(bmp);

            // The grid goes first because DispAuxLine clears the whole bitmap; the data line is
            // then drawn on top of it.
            DispAuxLine(ref Pic, ref graphics, stDev.Recv.Graph.Pos);
            DispDataLine(ref Pic, ref graphics, ref stDev);

            graphics.Dispose();

            // The previous Image is disposed once it is replaced.
            Image imgPrev = Pic.Image;
            Pic.Image = bmp;
            if(imgPrev != null)
            {
                imgPrev.Dispose();
            }
        }

    }
}
