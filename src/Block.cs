using System;

namespace TerminalControls {
    /// <summary>
    /// Emulates a series of block characters.
    /// </summary>
    public static class Block {

        /// <summary>
        /// String representation of ' '.
        /// </summary>
        public static string Space(int repeat = 1) {
            // Spaces pad text inside a box so that the closing border lands in the last block
            // column.
            return WriteBoxDrawing(' ', repeat);
        }

        /// <summary>
        /// String representation of '─'.
        /// </summary>
        public static string Horizontal(int repeat = 1) {
            // DrawHorizontal reads the first character of this string to know which runs of a row
            // to draw as lines.
            return WriteBoxDrawing('─', repeat);
        }
        
        /// <summary>
        /// String representation of '│'.
        /// </summary>
        public static string Vertical(int repeat = 1) {
            // Used as the left and right border of a middle row, one block wide each.
            return WriteBoxDrawing('│', repeat);
        }
     
        /// <summary>
        /// String representation of '┌'.
        /// </summary>
        public static string DownRight(int repeat = 1) {
            // Top-left corner; a top row is this corner, m_BlockWidth - 2 horizontals, then a
            // right corner.
            return WriteBoxDrawing('┌', repeat);
        }

        /// <summary>
        /// String representation of '┐'.
        /// </summary>
        public static string DownLeft(int repeat = 1) {
            // Top-right corner, closing a top row of exactly m_BlockWidth characters.
            return WriteBoxDrawing('┐', repeat);
        }

        /// <summary>
        /// String representation of '└'.
        /// </summary>
        public static string UpRight(int repeat = 1) {
            // Bottom-left corner of a single box.
            return WriteBoxDrawing('└', repeat);
        }

        /// <summary>
        /// String representation of '┘'.
        /// </summary>
        public static string UpLeft(int repeat = 1) {
            // Bottom-right corner of a single box.
            return WriteBoxDrawing('┘', repeat);
        }

        /// <summary>
        /// String representation of '├'.
        /// </summary>
        public static string VerticalRight(int repeat = 1) {
            return WriteBoxDrawing('├', repeat);
        }

        /// <summary>
        /// String representation of '┤'.
        /// </summary>
        public static string VerticalLeft(int repeat = 1) {
            return WriteBoxDrawing('┤', repeat);
        }

        /// <summary>
        /// String representation of '┬'.
        /// </summary>
        public static string HorizontalDown(int repeat = 1) {
            return WriteBoxDrawing('┬', repeat);
        }

        /// <summary>
        /// String representation of '┴'.
        /// </summary>
        public static string HorizontalUp(int repeat = 1) {
            return WriteBoxDrawing('┴', repeat);
        }

        /// <summary>
        /// String representation of '┼'.
        /// </summary>
        public static string VerticalHorizontal(int repeat = 1) {
            return WriteBoxDrawing('┼', repeat);
        }

        /// <summary>
        /// String representation of '═'.
        /// </summary>
        public static string DoubleHorizontal(int repeat = 1) {
            // DrawHorizontal reads the first character of this string to find double runs when the
            // box type is Double.
            return WriteBoxDrawing('═', repeat);
        }
        
        /// <summary>
        /// String representation of '║'.
        /// </summary>
        public static string DoubleVertical(int repeat = 1) {
            // Closes the middle row of the combo box, matching the double right edge of its
            // corners.
            return WriteBoxDrawing('║', repeat);
        }

        /// <summary>
        /// String representation of '╒'.
        /// </summary>
        public static string DownDoubleRight(int repeat = 1) {
            return WriteBoxDrawing('╒', repeat);
        }

        /// <summary>
        /// String representation of '╓'.
        /// </summary>
        public static string DoubleDownRight(int repeat = 1) {
            return WriteBoxDrawing('╓', repeat);
        }

        /// <summary>
        /// String representation of '╔'.
        /// </summary>
        public static string DoubleDownDoubleRight(int repeat = 1) {
            return WriteBoxDrawing('╔', repeat);
        }

        /// <summary>
        /// String representation of '╕'.
        /// </summary>
        public static string DownDoubleLeft(int repeat = 1) {
            return WriteBoxDrawing('╕', repeat);
        }

        /// <summary>
        /// String representation of '╖'.
        /// </summary>
        public static string DoubleDownLeft(int repeat = 1) {
            // Top-right corner of the combo box, turning the single top edge into a double right
            // edge.
            return WriteBoxDrawing('╖', repeat);
        }
        
        /// <summary>
        /// String representation of '╗'.
        /// </summary>
        public static string DoubleDownDoubleLeft(int repeat = 1) {
            return WriteBoxDrawing('╗', repeat);
        }

        /// <summary>
        /// String representation of '╘'.
        /// </summary>
        public static string UpDoubleRight(int repeat = 1) {
            // Bottom-left corner of the combo box, starting a double bottom edge from a single
            // left edge.
            return WriteBoxDrawing('╘', repeat);
        }

        /// <summary>
        /// String representation of '╙'.
        /// </summary>
        public static string DoubleUpRight(int repeat = 1) {
            return WriteBoxDrawing('╙', repeat);
        }

        /// <summary>
        /// String representation of '╚'.
        /// </summary>
        public static string DoubleUpDoubleRight(int repeat = 1) {
            return WriteBoxDrawing('╚', repeat);
        }
        
        /// <summary>
        /// String representation of '╛'.
        /// </summary>
        public static string UpDoubleLeft(int repeat = 1) {
            return WriteBoxDrawing('╛', repeat);
        }
        
        /// <summary>
        /// String representation of '╜'.
        /// </summary>
        public static string DoubleUpLeft(int repeat = 1) {
            return WriteBoxDrawing('╜', repeat);
        }

        /// <summary>
        /// String representation of '╝'.
        /// </summary>
        public static string DoubleUpDoubleLeft(int repeat = 1) {
            // Bottom-right corner of the combo box, joining the double bottom and right edges.
            return WriteBoxDrawing('╝', repeat);
        }

        /// <summary>
        /// String representation of '╞'.
        /// </summary>
        public static string VerticalDoubleRight(int repeat = 1) {
            return WriteBoxDrawing('╞', repeat);
        }

        /// <summary>
        /// String representation of '╟'.
        /// </summary>
        public static string DoubleVerticalRight(int repeat = 1) {
            return WriteBoxDrawing('╟', repeat);
        }

        /// <summary>
        /// String representation of '╠'.
        /// </summary>
        public static string DoubleVerticalDoubleRight(int repeat = 1) {
            return WriteBoxDrawing('╠', repeat);
        }

        /// <summary>
        /// String representation of '╡'.
        /// </summary>
        public static string VerticalDoubleLeft(int repeat = 1) {
            return WriteBoxDrawing('╡', repeat);
        }

        /// <summary>
        /// String representation of '╢'.
        /// </summary>
        public static string DoubleVerticalLeft(int repeat = 1) {
            return WriteBoxDrawing('╢', repeat);
        }
        
        /// <summary>
        /// String representation of '╣'.
        /// </summary>
        public static string DoubleVerticalDoubleLeft(int repeat = 1) {
            return WriteBoxDrawing('╣', repeat);
        }

        /// <summary>
        /// String representation of '╤'.
        /// </summary>
        public static string DoubleHorizontalDown(int repeat = 1) {
            return WriteBoxDrawing('╤', repeat);
        }
        
        /// <summary>
        /// String representation of '╥'.
        /// </summary>
        public static string HorizontalDoubleDown(int repeat = 1) {
            return WriteBoxDrawing('╥', repeat);
        }
        
        /// <summary>
        /// String representation of '╦'.
        /// </summary>
        public static string DoubleHorizontalDoubleDown(int repeat = 1) {
            return WriteBoxDrawing('╦', repeat);
        }

        /// <summary>
        /// String representation of '╧'.
        /// </summary>
        public static string DoubleHorizontalUp(int repeat = 1) {
            return WriteBoxDrawing('╧', repeat);
        }

        /// <summary>
        /// String representation of '╨'.
        /// </summary>
        public static string HorizontalDoubleUp(int repeat = 1) {
            return WriteBoxDrawing('╨', repeat);
        }

        /// <summary>
        /// String representation of '╩'.
        /// </summary>
        public static string DoubleHorizontalDoubleUp(int repeat = 1) {
            return WriteBoxDrawing('╩', repeat);
        }

        /// <summary>
        /// String representation of '╪'.
        /// </summary>
        public static string VerticalDoubleHorizontal(int repeat = 1) {
            return WriteBoxDrawing('╪', repeat);
        }

        /// <summary>
        /// String representation of '╫'.
        /// </summary>
        public static string DoubleVerticalHorizontal(int repeat = 1) {
            return WriteBoxDrawing('╫', repeat);
        }

        /// <summary>
        /// String representation of '╬'.
        /// </summary>
        public static string DoubleVerticalDoubleHorizontal(int repeat = 1) {
            return WriteBoxDrawing('╬', repeat);
        }

        /// <summary>
        /// String representation of '►'.
        /// </summary>
        public static string ArrowRight(int repeat = 1) {
            // Every accessor returns the glyph repeated; a repeat of 1 gives a one-character
            // string.
            return WriteBoxDrawing('►', repeat);
        }

        /// <summary>
        /// String representation of '◄'.
        /// </summary>
        public static string ArrowLeft(int repeat = 1) {
            return WriteBoxDrawing('◄', repeat);
        }

        /// <summary>
        /// String representation of '▲'.
        /// </summary>
        public static string ArrowUp(int repeat = 1) {
            return WriteBoxDrawing('▲', repeat);
        }

        /// <summary>
        /// String representation of '▼'.
        /// </summary>
        public static string ArrowDown(int repeat = 1) {
            return WriteBoxDrawing('▼', repeat);
        }

        /// <summary>
        /// Utility, meant to repeat the parameter <pre>repeat</pre> times.
        /// </summary>
        private static string WriteBoxDrawing(char boxDrawing, int repeat) {

            // Builds the result by repeated concatenation, so the cost grows with the square of
            // repeat; callers only ask for short runs of one box width or less.
            string result = string.Empty;
            // Zero or a negative repeat skips the loop and returns an empty string, so callers
            // that compute a repeat like m_BlockWidth - 2 never get an exception from a small
            // block width.
            for (int i = 0; i < repeat; ++i) {
                result += boxDrawing;
            }

            return result;
        }
    }
}
