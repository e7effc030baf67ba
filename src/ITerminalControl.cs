/*
 * Declares a host that holds a list of TCUserControls, tracks the active one, passes keys and
 * moves between children.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace TerminalControls
{
  public interface ITerminalControl
  {
    List<TCUserControl> TCUserControls {get; set;}
    TCUserControl ActiveTerminalControl { get; set; }
    void PerformKey(Keys key);
    void NextChild();
    void PrevChild();
  }
}
