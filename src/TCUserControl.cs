/*
 * Base class for the terminal-style controls. It fixes a grid of 15 by 28 pixel character cells
 * and keeps the colors, block counts and focus and enabled flags, which subclasses read directly
 * from internal fields. Every property change triggers a repaint. It also supplies three drawing
 * helpers: DrawHorizontal strokes pen lines under runs of horizontal box characters,
 * GetPointAlignment places one size inside another, and MoveAnchoredControl places another control
 * at a chosen point of this one. Focus and enabled state are plain flags set by callers, since the
 * constructor turns off the Windows Forms Enabled and TabStop.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using static TerminalControls.TCFont;

namespace TerminalControls {
    public class TCUserControl : UserControl {

        /// <summary>
        /// Each instance asks TCFont for this font. If the family is not in the private collection,
        /// TCFont falls back to Courier New at the same size.
        /// </summary>
        public Font DEFAULT_FONT = GetFont("Classic Console", 28f);

        /// <summary>
        /// These are the pixel size of one character cell. Layouts multiply block counts by them,
        /// and DrawHorizontal turns a character index into an x position with them.
        /// </summary>
        public const int BLOCK_WIDTH = 15;
        public const int BLOCK_HEIGHT = 28;
        /// <summary>
        /// Every DrawString call in the subclasses starts at these offsets, 6 pixels left of and 3
        /// pixels above the cell origin.
        /// </summary>
        public const int TEXT_ADJUST_X = -6;
        public const int TEXT_ADJUST_Y = -3;

        /// <summary>
        /// These are the backing fields of the public properties below. Subclasses read them
        /// directly while painting.
        /// </summary>
        internal Color m_BackgroundColorActive;
        internal Color m_BackgroundColorInactive;
        internal int m_BlockWidth;
        internal int m_BlockHeight;
        internal Color m_TextColor;
        internal Color m_TextColorAlternate;
        internal ContentAlignment m_TextAlign;
        /// <summary>
        /// These flags change only through HasFocus and IsEnabled. Both start false, so a control
        /// paints unfocused and, in the subclasses, in its disabled colors until they are set.
        /// </summary>
        internal bool m_HasFocus;
        internal bool m_IsEnabled;

        /// <summary>
        /// Shared scratch fields for painting; each paint step overwrites them, so they hold
        /// nothing between paints. A brush that is replaced is disposed.
        /// </summary>
        internal SolidBrush m_SolidBrush {
            get {
                return m_CurrentBrush;
            }

            // Disposal is skipped when the same brush is assigned again, so the brush being kept
            // is never disposed.
            set {
                if (m_CurrentBrush != value)
                    m_CurrentBrush?.Dispose();
                m_CurrentBrush = value;
            }
        }
        SolidBrush m_CurrentBrush;
        internal Rectangle m_Rectangle;
        internal String m_DrawText;
        internal int m_DrawTextStart;

        public TCUserControl() {
            // Windows Forms Enabled and TabStop are switched off, so the control takes no input or
            // tab focus. The visible enabled and focus states come only from IsEnabled and
            // HasFocus.
            Margin = new Padding(0);
            AnchoredControl = null;
            AnchoredFrom = ContentAlignment.MiddleCenter;
            AnchoredTo = ContentAlignment.MiddleCenter;
            DoubleBuffered = true;
            Enabled = false;
            TabStop = false;
            TextAlign = ContentAlignment.MiddleCenter;
        }

        /// <summary>
        /// Subclasses that support anchoring call MoveAnchoredControl during their own paint when
        /// this is set to another control. Null means no control is anchored.
        /// </summary>
        public TCUserControl AnchoredControl { get; set; }
        /// <summary>
        /// AnchoredTo picks the point on this control. AnchoredFrom picks the point on the anchored
        /// control that is placed on it.
        /// </summary>
        public ContentAlignment AnchoredTo { get; set; }
        public ContentAlignment AnchoredFrom { get; set; }

        public ContentAlignment TextAlign {
            get {
                return m_TextAlign;
            }

            // Like every setter here, this stores the value and calls Refresh, which repaints at
            // once. Setting several properties in a row repaints once for each.
            set {
                m_TextAlign = value;
                Refresh();
            }
        }

        public Color BackgroundColorActive {
            get {
                return m_BackgroundColorActive;
            }
            set {
                m_BackgroundColorActive = value;
                Refresh();
            }
        }

        public Color BackgroundColorInactive {
            get {
                return m_BackgroundColorInactive;
            }

            set {
                m_BackgroundColorInactive = value;
                Refresh();
            }
        }

        public Color TextColor {
            get {
                return m_TextColor;
            }

            set {
                m_TextColor = value;
                Refresh();
            }
        }

        public Color TextColorAlternate {
            get {
                return m_TextColorAlternate;
            }

            set {
                m_TextColorAlternate = value;
                Refresh();
            }
        }

        public bool HasFocus {
            get {
                return m_HasFocus;
            }

            set {
                m_HasFocus = value;
                Refresh();
            }
        }

        public int BlockWidth {
            get {
                return m_BlockWidth;
            }

            set {
                m_BlockWidth = value;
                Refresh();
            }
        }

        public int BlockHeight {
            get {
                return m_BlockHeight;
            }

            set {
                m_BlockHeight = value;
                Refresh();
            }
        }

        public bool IsEnabled {
            get {
                return m_IsEnabled;
            }

            set {
                m_IsEnabled = value;
                Refresh();
            }
        }

        /// <summary>
        /// UserControl hides Text from the designer and editor. These attributes expose it again,
        /// so a caption can be set and serialized at design time.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Bindable(true)]
        [Browsable(true)]
        public override string Text {
            get {
                return base.Text;
            }

            set {
                base.Text = value;
                Refresh();
            }
        }

        /// <summary>
        /// Lines are drawn with the current m_SolidBrush, so that brush must be set before the
        /// call.
        /// </summary>
        public void DrawHorizontal (Graphics graphics, string text, int locationY, TCPanel.BoxDrawingType box) {
            char blockText = (box == TCPanel.BoxDrawingType.Single) ? Block.Horizontal(1)[0] : Block.DoubleHorizontal(1)[0];

            // Every character other than the chosen line character becomes a space, which leaves
            // only its runs. For the button's top edge, "┌───────────┐" becomes a space, 11 dashes
            // and a space.
            string newText = "";
            foreach (char c in text)
                newText += (c == blockText) ? blockText : ' ';

            // Splitting on spaces yields the runs. The Contains filter drops the empty pieces, and
            // text with none of the line character draws nothing.
            string[] drawText = newText.Split(' ').Where(t => t.Contains(blockText)).ToArray();
            Dictionary<int, int> drawLocations = new Dictionary<int, int>();

            foreach (string t in drawText) {
                // Each run is blanked after it is found. That way a later run of the same length
                // is found at its own position rather than the first one, and the indexes stay
                // distinct keys.
                int index = newText.IndexOf(t);
                int length = t.Length;

                drawLocations.Add(index, length);
                newText = newText.Remove(index, length);
                newText = newText.Insert(index, Block.Space(length));
            }

            int drawOffset = 0;
            foreach (var loc in drawLocations) {
                // One 2-pixel pen is made per run and disposed at the end of that pass.
                var pen = new Pen(m_SolidBrush, 2);

                if (box == TCPanel.BoxDrawingType.Single) {
                    // The line spans the run's cells plus about a pixel on each side, and
                    // drawOffset grows by one for each line stroked. For the button's top edge
                    // (index 1, length 11), the line runs from x 14 to 15 + 165 + 1 + 1 = 182 at y
                    // 11.
                    var drawP0 = new Point(BLOCK_WIDTH * loc.Key - 1 + drawOffset++, locationY + 11);
                    var drawP1 = new Point(BLOCK_WIDTH * loc.Key + BLOCK_WIDTH * loc.Value + drawOffset + 1, locationY + 11);
                    graphics.DrawLine(pen, drawP0, drawP1);
                }
                else {
                    // A double run gets two lines, 4 pixels apart. The second starts and ends one
                    // pixel further right: 15 to 183 for the same run.
                    var drawP0 = new Point(BLOCK_WIDTH * loc.Key - 1 + drawOffset++, locationY + 9);
                    var drawP1 = new Point(BLOCK_WIDTH * loc.Key + BLOCK_WIDTH * loc.Value + drawOffset + 1, locationY + 9);
                    graphics.DrawLine(pen, drawP0, drawP1);

                    drawP0 = new Point(BLOCK_WIDTH * loc.Key - 1 + drawOffset++, locationY + 13);
                    drawP1 = new Point(BLOCK_WIDTH * loc.Key + BLOCK_WIDTH * loc.Value + drawOffset + 1, locationY + 13);
                    graphics.DrawLine(pen, drawP0, drawP1);
                }
                pen.Dispose();
            }
        }

        /// <summary>
        /// Returns the top-left offset that places a source size inside a container size for the
        /// given alignment. Values are truncated toward zero and go negative when the source is
        /// larger. Example: a 30 by 28 source centred in a 195 by 84 container gives x = 97.5 - 15
        /// = 82.5, cut to 82, and y = 42 - 14 = 28. A value outside the nine cases yields (0, 0).
        /// </summary>
        public Point GetPointAlignment(SizeF sizeFSource, SizeF sizeFContainer, ContentAlignment contentAlignment) {
            var result = new Point();

            switch (contentAlignment) {
                case ContentAlignment.MiddleCenter: {
                        result.X = (int)((sizeFContainer.Width / 2) - (sizeFSource.Width / 2));
                        result.Y = (int)((sizeFContainer.Height / 2) - (sizeFSource.Height / 2));
                        break;
                    }

                case ContentAlignment.MiddleLeft: {
                        result.Y = (int)((sizeFContainer.Height / 2) - (sizeFSource.Height / 2));
                        break;
                    }

                case ContentAlignment.TopCenter: {
                        result.X = (int)((sizeFContainer.Width / 2) - (sizeFSource.Width / 2));
                        break;
                    }

                case ContentAlignment.TopLeft: {
                        break;
                    }

                case ContentAlignment.TopRight: {
                        result.X = (int)(sizeFContainer.Width - sizeFSource.Width);
                        break;
                    }

                case ContentAlignment.BottomCenter: {
                        result.X = (int)((sizeFContainer.Width / 2) - (sizeFSource.Width / 2));
                        result.Y = (int)(sizeFContainer.Height - sizeFSource.Height);
                        break;
                    }

                case ContentAlignment.BottomLeft: {
                        result.Y = (int)(sizeFContainer.Height - sizeFSource.Height);
                        break;
                    }

                case ContentAlignment.BottomRight: {
                        result.X = (int)(sizeFContainer.Width - sizeFSource.Width);
                        result.Y = (int)(sizeFContainer.Height - sizeFSource.Height);
                        break;
                    }

                case ContentAlignment.MiddleRight: {
                        result.X = (int)(sizeFContainer.Width - sizeFSource.Width);
                        result.Y = (int)((sizeFContainer.Height / 2) - (sizeFSource.Height / 2));
                        break;
                    }
            }

            return result;
        }

        /// <summary>
        /// This works in parent coordinates taken from Location, so the result only lines up when
        /// both controls share a parent. AnchoredControl must be non-null; the calling subclasses
        /// check this first.
        /// </summary>
        public void MoveAnchoredControl() {
            Point temp = Location;

            // The first step finds the AnchoredTo point on this control's bounds.
            switch (AnchoredTo) {
                case ContentAlignment.MiddleCenter: {
                        temp.X = temp.X + Width / 2;
                        temp.Y = temp.Y + Height / 2;
                        break;
                    }

                case ContentAlignment.MiddleLeft: {
                        temp.Y = temp.Y + Height / 2;
                        break;
                    }

                case ContentAlignment.TopCenter: {
                        temp.X = temp.X + Width / 2;
                        break;
                    }

                case ContentAlignment.TopLeft: {
                        break;
                    }

                case ContentAlignment.TopRight: {
                        temp.X = temp.X + Width;
                        break;
                    }

                case ContentAlignment.BottomCenter: {
                        temp.X = temp.X + Width / 2;
                        temp.Y = temp.Y + Height;
                        break;
                    }

                case ContentAlignment.BottomLeft: {
                        temp.Y = temp.Y + Height;
                        break;
                    }

                case ContentAlignment.BottomRight: {
                        temp.X = temp.X + Width;
                        temp.Y = temp.Y + Height;
                        break;
                    }

                case ContentAlignment.MiddleRight: {
                        temp.X = temp.X + Width;
                        temp.Y = temp.Y + Height / 2;
                        break;
                    }
            }

            // The second step subtracts the anchored control's own AnchoredFrom point so that
            // point lands on the first one. Example: this control at (10, 20), 120 by 28, with
            // MiddleRight gives (130, 34). MiddleLeft on a control 28 high then gives (130, 20).
            switch (AnchoredFrom) {
                case ContentAlignment.MiddleCenter: {
                        temp.X = temp.X - AnchoredControl.Width / 2;
                        temp.Y = temp.Y - AnchoredControl.Height / 2;
                        break;
                    }

                case ContentAlignment.MiddleLeft: {
                        temp.Y = temp.Y - AnchoredControl.Height / 2;
                        break;
                    }

                case ContentAlignment.TopCenter: {
                        temp.X = temp.X - AnchoredControl.Width / 2;
                        break;
                    }

                case ContentAlignment.TopLeft: {
                        break;
                    }

                case ContentAlignment.TopRight: {
                        temp.X = temp.X - AnchoredControl.Width;
                        break;
                    }

                case ContentAlignment.BottomCenter: {
                        temp.X = temp.X - AnchoredControl.Width / 2;
                        temp.Y = temp.Y - AnchoredControl.Height;
                        break;
                    }

                case ContentAlignment.BottomLeft: {
                        temp.Y = temp.Y - AnchoredControl.Height;
                        break;
                    }

                case ContentAlignment.BottomRight: {
                        temp.X = temp.X - AnchoredControl.Width;
                        temp.Y = temp.Y - AnchoredControl.Height;
                        break;
                    }

                case ContentAlignment.MiddleRight: {
                        temp.X = temp.X - AnchoredControl.Width;
                        temp.Y = temp.Y - AnchoredControl.Height / 2;
                        break;
                    }
            }

            AnchoredControl.Location = temp;
        }
    }
}
