using System;
using System.Drawing;
using System.Drawing.Text;
using System.Globalization;
using System.Linq;
using System.Resources;
using System.Runtime.InteropServices;

namespace TerminalControls {
    /// <summary>
    /// Loads the embedded font resources once into a shared private collection and makes Font
    /// objects from it.
    /// </summary>
    public class TCFont {
        private const string FONT_RESOURCE_IDENTIFIER = "font_";
        private static PrivateFontCollection m_FontCollection;

        /// <summary>
        /// Fetch a <pre>Font</pre>
        /// </summary>
        /// <param name="fontName">String identifier for the application's <pre>Font</pre>. The name (and some other
        /// information) is contained in the compiled resources <pre>Resource.cs</pre>.
        /// </param>
        /// <param name="fontSize">Float indicating the <pre>Font</pre>'s size.</param>
        /// <param name="fontStyle">Font's style and usually indicated bit-wise.</param>
        /// <returns>Applicable <pre>Font</pre>.</returns>
        public static Font GetFont (string fontName, float fontSize, FontStyle fontStyle = FontStyle.Regular) {
            if (m_FontCollection == null)
                LoadFonts();

            FontFamily fontFamily;
            try {
                // A name not found in the collection throws here, and the font falls back to
                // Courier New.
                fontFamily = new FontFamily(fontName, m_FontCollection);
            }
            catch {
                fontFamily = new FontFamily("Courier New");
            }

            return new Font(fontFamily, fontSize, fontStyle);
        }
        
        private static void LoadFonts() {
            m_FontCollection = new PrivateFontCollection();

            // Every resource whose key contains "font_" is treated as font file bytes.
            var resourceSet = Resources.ResourceManager.GetResourceSet(CultureInfo.CurrentUICulture, true, true);
            foreach (System.Collections.DictionaryEntry entry in resourceSet) {
                string keyName = entry.Key.ToString();

                if (keyName.Contains(FONT_RESOURCE_IDENTIFIER)) {
                    byte[] arr = (byte[])entry.Value;
                    IntPtr ptrData = Marshal.AllocCoTaskMem(arr.Length);
                    Marshal.Copy(arr, 0, ptrData, arr.Length);

                    // AddMemoryFont is given a copy in unmanaged memory, which the collection keeps
                    // using, so it stays allocated as long as the shared collection.
                    m_FontCollection.AddMemoryFont(ptrData, arr.Length);
                }
            }
        }
    }
}
