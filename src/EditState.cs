/*
 * Lets the user build a table layout by hand and then score it. Begin sets every entry of
 * tableDataU to -1 and empties stoneDataU, then adds three buttons: one moves on to ResultState
 * and two each clear one layer. MouseDown either picks a face or stone from the palette, or places
 * or removes one on the table. MouseMove tracks the cell under the cursor for a preview, and Paint
 * draws the palette, the placed items and the preview. Whichever of editFace or editStone was
 * picked last holds the choice, and the other is set to -1.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;

namespace KoreanTable {
    //Editing the game's layout
    public class EditState : TableState
    {
        /// <summary>
        /// Starts at 0, not -1, so clicks on the table place face 0 until something is picked from
        /// the palette.
        /// </summary>
        private int editFace;
        /// <summary>
        /// Face cell under the cursor for the preview, -1 when there is none.
        /// </summary>
        private int faceNum = -1;
        private Point stonePos = new Point(-1, -1);
        private int editStone = -1;
        private Button nextButton;
        private Button clearTButton;
        private Button clearSButton;

        //Create the edit state
        public EditState(TableForm f) : base(f) {
        }

        public override void Begin() {
            //Clear the table
            f.Table.tableDataU = new int[f.Table.o.width * f.Table.o.height * 2];
            for (var i = 0; i < f.Table.tableDataU.Length; i++) {
                // -1 marks an empty entry, the same value that clearing and right-clicking write.
                f.Table.tableDataU[i] = -1;
            }
            //Clear the stones
            f.Table.stoneDataU = new ArrayList();
            //Buttons
            nextButton = f.Table.GenButton(0, 7, "Дальше");
            nextButton.Click += new EventHandler(nextButton_Click);
            f.Controls.Add(nextButton);
            clearTButton = f.Table.GenButton(8, 14, "Очистить стол");
            clearTButton.Click += new EventHandler(clearTButton_Click);
            f.Controls.Add(clearTButton);
            clearSButton = f.Table.GenButton(23, 14, "Очистить камни");
            clearSButton.Click += new EventHandler(clearSButton_Click);
            f.Controls.Add(clearSButton);
            base.Begin();
        }

        private void nextButton_Click(object sender, EventArgs e) {
            // ResultState.Begin scores the layout with CompareData as soon as it starts.
            ChangeState(new ResultState(f));
        }

        private void clearTButton_Click(object sender, EventArgs e) {
            for (var i = 0; i < f.Table.tableDataU.Length; i++) {
                f.Table.tableDataU[i] = -1;
            }
            f.Invalidate();
        }

        private void clearSButton_Click(object sender, EventArgs e) {
            f.Table.stoneDataU.Clear();
            f.Invalidate();
        }

        /// <summary>
        /// Begin adds new buttons every time it runs, so they must be removed and disposed here or
        /// they pile up on the form.
        /// </summary>
        public override void End() {
            f.Controls.Remove(nextButton);
            f.Controls.Remove(clearTButton);
            f.Controls.Remove(clearSButton);
            nextButton.Dispose(); clearTButton.Dispose(); clearSButton.Dispose();
            // A clicked Дальше keeps the focus after its removal; without this the form's
            // KeyDown, and so Escape, sees no more keys.
            f.Focus();
        }

        //Draw the table.
        public override void Paint(PaintEventArgs e) {
            // Later calls draw on top, so the hover preview drawn last overlays the placed faces
            // and stones.
            f.Table.DrawTableShadow(e.Graphics);
            f.Table.DrawEditFaces(e.Graphics, editFace);
            f.Table.DrawEditStones(e.Graphics, editStone);
            f.Table.DrawTable(e.Graphics, f.Table.tableDataU, true);
            f.Table.DrawStones(e.Graphics, f.Table.stoneDataU, true, false);
            if (faceNum != -1) {
                f.Table.DrawFaceByNum(e.Graphics, faceNum, Color.White, true, true);
            }
            if (stonePos.X != -1 && stonePos.Y != -1) {
                // The preview stone uses kind 0 whatever editStone holds.
                f.Table.DrawStoneByPos(e.Graphics, new Stone(stonePos.X, stonePos.Y, 0), true, true, false);
            }
        }
        
        //Mouse clicked
		public override void MouseDown(MouseEventArgs e) {
            // Palette hits are tested first, so a click on the palette only changes the selection
            // and never edits the table.
            var tmp = f.Table.GetEditFaceNum(e.X, e.Y);
            if (tmp != -1) {
                editFace = tmp;
                editStone = -1;
            } else {
                tmp = f.Table.GetEditStoneNum(e.X, e.Y);
                if (tmp != -1) {
                    editStone = tmp;
                    editFace = -1;
                } else {
                    // Lets a click that placed a face skip the stone step, so one click places at
                    // most one item.
                    var faceDrawn = false;
                    //Draw the face
                    if (editFace != -1) {
                        tmp = f.Table.GetFaceNum(e.X, e.Y);
                        if (tmp != -1) {
                            // The left button writes the selected face, and any other button
                            // empties the cell.
                            f.Table.tableDataU[tmp] = (e.Button == MouseButtons.Left)
                                                        ? editFace
                                                        : -1;
                            faceDrawn = true;
                        }
                    }
                    //Draw the stone
                    if (!faceDrawn && editStone != -1) {
                        var p = f.Table.GetStonePos(e.X, e.Y);
                        if (p.X != -1 && p.Y != -1) {
                            // Any stone already at this spot is removed first, so a position holds
                            // at most one stone. For example, a left click with editStone 5 on a
                            // kind-2 stone replaces it, and a right click only removes it.
                            var pos = Stone.Find(f.Table.stoneDataU, p.X, p.Y);
                            if (pos != -1) {
                                f.Table.stoneDataU.RemoveAt(pos);
                            }
                            if (e.Button == MouseButtons.Left) {
                                f.Table.stoneDataU.Add(new Stone(p.X, p.Y, editStone));
                            }
                        }
                    }
                }
            }
            f.Invalidate();
		}

        //Track the face or stone position under the mouse.
		public override void MouseMove(MouseEventArgs e) {
            // Only the active tool is tracked, and the form repaints only when the hovered cell
            // changes, not on every mouse move.
            if (editFace != -1) {
                var oldNum = faceNum;
                faceNum = f.Table.GetFaceNum(e.X, e.Y);
                if (faceNum != oldNum) {
                    f.Invalidate();
                }
            }
            
            if (editStone != -1) {
                var oldPos = stonePos;
                stonePos = f.Table.GetStonePos(e.X, e.Y);
                // Point equality compares both X and Y.
                if (stonePos != oldPos) {
                    f.Invalidate();
                }
            }
        }
    }
}
