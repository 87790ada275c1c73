using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace PTcmbloc.Example
{
  // The host's part: a form that holds PTComboBox as the Windows Forms designer writes it.
  // The library has no flag for Andorra and Bhutan, so its xx image stands for them.
  class ExampleForm : Form
  {
    private readonly IContainer components = new Container();

    public ExampleForm()
    {
      // Passing the container adds the combo box to it, so the form's Dispose frees it too.
      var combo = new PTComboBox(components);
      combo.DropDownStyle = ComboBoxStyle.DropDownList;
      combo.SetBounds(10, 10, 220, 21);
      combo.PTAdd("us", true);
      // California is placed right after United States, not at the end.
      combo.PTAddSubregion("US.CA", "California", true);
      combo.PTAdd("fr");
      combo.PTAdd("ad");
      combo.PTAdd("bt");
      Controls.Add(combo);
      Text = "PTcmbloc example";
    }

    /// <summary>
    /// Disposing the container also disposes the combo box, because it was created with it.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing)
        components.Dispose();
      base.Dispose(disposing);
    }

    [STAThread]
    static void Main()
    {
      Application.Run(new ExampleForm());
    }
  }
}
