/*
 * Declares a host that keeps popup TCUserControls on a stack and passes keys to them.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace TerminalControls
{
  public interface IPopupControl
  {
    Stack<TCUserControl> PopupControls {get; set;}
    bool HasActivePopup();
    void PerformOnPopupControl(Keys key);
    void AddPopup(TCUserControl tcUserControl);
    void RemovePopup(TCUserControl tcUserControl);
    void ClearAllPopup();
  }
}
