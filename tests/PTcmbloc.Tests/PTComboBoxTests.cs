/*
 * Tests PTComboBox through its PT methods, its Items and selection properties, and by drawing
 * single items into a bitmap and sampling pixels. Each test builds its own control, so no state
 * carries between tests. Item lists are compared by their ToString text. Every compared list
 * starts with Random Location, which the control holds from construction with the code "**".
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace PTcmbloc.Tests
{
  public class PTComboBoxTests
  {
    // The control as the Windows Forms designer creates it.
    static PTComboBox Create()
    {
      return new PTComboBox(new Container());
    }

    /// <summary>
    /// Turns each item into its display text, so whole lists can be compared in order with
    /// Assert.Equal.
    /// </summary>
    static string[] Names(PTComboBox combo)
    {
      return combo.Items.Cast<object>().Select(i => i.ToString()).ToArray();
    }

    // Draws one item as Windows Forms asks the control to.
    class DrawnComboBox : PTComboBox
    {
      /// <summary>
      /// OnDrawItem is protected, so this subclass exists to reach it from the tests.
      /// </summary>
      public DrawnComboBox() : base(new Container()) { }

      /// <summary>
      /// Paints item index onto a 200 by 20 bitmap with black foreground and white background, then
      /// reads the pixel at column x, row 8. The bitmap is disposed only after GetPixel has
      /// returned its Color.
      /// </summary>
      public Color Draw(int index, DrawItemState state, int x)
      {
        using (var bitmap = new Bitmap(200, 20))
        {
          using (var graphics = Graphics.FromImage(bitmap))
            OnDrawItem(new DrawItemEventArgs(graphics, Font, new Rectangle(0, 0, 200, 20), index, state, Color.Black, Color.White));
          return bitmap.GetPixel(x, 8);
        }
      }
    }

    [Fact]
    public void Created_as_the_designer_does_it_or_in_code_it_holds_and_selects_Random_Location()
    {
      var container = new Container();
      var combo = new PTComboBox(container);

      // Passing the container registers the control in it, as designer code relies on for
      // disposal.
      Assert.Same(combo, container.Components[0]);
      Assert.Equal(DrawMode.OwnerDrawFixed, combo.DrawMode);
      Assert.Equal(new[] { "Random Location" }, Names(combo));
      Assert.Equal(0, combo.SelectedIndex);
      Assert.Equal("**", combo.PTGetSelectedCode());

      var created_in_code = new PTComboBox();
      Assert.Equal(DrawMode.OwnerDrawFixed, created_in_code.DrawMode);
      Assert.Equal(new[] { "Random Location" }, Names(created_in_code));
    }

    [Fact]
    public void Items_are_drawn_with_the_librarys_flags_xx_for_a_missing_one_and_the_gold_mark()
    {
      // Items end up as 0 Random Location, 1 France, 2 Ile-de-France (a subregion sits right after
      // its country), 3 Andorra.
      var combo = new DrawnComboBox();
      combo.PTAdd("fr", true);
      combo.PTAdd("ad");
      combo.PTAddSubregion("FR.IDF", "Ile-de-France");
      Color red = Color.FromArgb(206, 17, 38), white = Color.FromArgb(255, 255, 255);

      // Column 8 falls inside the flag at the left. Column 190 near the right edge holds the gold
      // mark, which appears for France because it was added with true.
      Assert.Equal(red, combo.Draw(1, DrawItemState.None, 8));
      Assert.Equal(Color.FromArgb(255, 215, 0), combo.Draw(1, DrawItemState.None, 190));
      // Andorra has no flag in the library, so the grey comes from the xx image.
      Assert.Equal(Color.FromArgb(176, 176, 176), combo.Draw(3, DrawItemState.None, 8));
      // A subregion has no flag in the list, but shows its country's in the edit part.
      Assert.Equal(white, combo.Draw(2, DrawItemState.None, 8));
      // ComboBoxEdit marks the drawing of the closed box's edit part.
      Assert.Equal(red, combo.Draw(2, DrawItemState.ComboBoxEdit, 8));
    }

    [Fact]
    public void PTAdd_adds_countries_in_any_case_named_by_RegionInfo_or_the_countries_list()
    {
      var combo = Create();
      combo.PTAdd("FR");
      combo.PTAdd("ad", true);
      combo.PTAdd("bt");

      // Codes match in any case, and Bhutan is found even though it is added without the true
      // flag.
      Assert.Equal(new[] { "Random Location", "France", "Andorra", "Bhutan" }, Names(combo));
    }

    [Fact]
    public void PTAdd_rejects_a_duplicate_a_wrong_length_and_an_unknown_code()
    {
      var combo = Create();
      combo.PTAdd("fr");

      Assert.Equal("Duplicate Value", Assert.Throws<ApplicationException>(() => combo.PTAdd("FR")).Message);
      Assert.Throws<ApplicationException>(() => combo.PTAdd("fra"));
      Assert.Equal("Country code not Found: QZ", Assert.Throws<ApplicationException>(() => combo.PTAdd("qz")).Message);
      // Two items, Random Location and France, show that none of the rejected calls added
      // anything.
      Assert.Equal(2, combo.Items.Count);
    }

    [Fact]
    public void PTAddSubregion_goes_right_after_its_country_added_first_when_missing()
    {
      var combo = Create();
      combo.PTAdd("us");
      combo.PTAdd("fr");
      combo.PTAddSubregion("US.CA", "California", true);
      combo.PTAddSubregion("DE.BY", "Bavaria");

      // Germany was missing, so DE.BY first appends Germany, then puts Bavaria after it.
      // California goes straight after United States, ahead of France.
      Assert.Equal(new[] { "Random Location", "United States", "California", "France", "Germany", "Bavaria" }, Names(combo));
    }

    [Fact]
    public void PTAddSubregion_rejects_a_code_without_a_dot_and_a_duplicate()
    {
      var combo = Create();
      combo.PTAddSubregion("US.CA", "California");

      Assert.Throws<ApplicationException>(() => combo.PTAddSubregion("USCA", "California"));
      Assert.Throws<ApplicationException>(() => combo.PTAddSubregion("US.CA", "California"));
      // The count is Random Location, United States (added by the subregion call) and California,
      // so both failing calls left the list unchanged.
      Assert.Equal(3, combo.Items.Count);
    }

    [Fact]
    public void PTGetSelectedCode_answers_the_selected_items_code()
    {
      var combo = Create();
      combo.PTAddSubregion("US.CA", "California");
      // Index 2 is California, since adding US.CA first added United States at index 1.
      combo.SelectedIndex = 2;

      Assert.Equal("US.CA", combo.PTGetSelectedCode());

      combo.SelectedIndex = -1;
      combo.Text = "Paris";
      // With no item selected, the code falls back to the typed text.
      Assert.Equal("Paris", combo.PTGetSelectedCode());
    }

    [Fact]
    public void PTSetSelected_selects_the_item_with_that_code()
    {
      var combo = Create();
      combo.PTAdd("fr");
      combo.PTAdd("de");
      combo.PTSetSelected("de");

      // Index 2 is Germany: Random Location is 0, France 1.
      Assert.Equal(2, combo.SelectedIndex);
      Assert.Equal("Germany", combo.Text);
    }

    [Fact]
    public void PTClear_leaves_Random_Location_selected()
    {
      var combo = Create();
      combo.PTAdd("fr");
      combo.PTSetSelected("fr");
      combo.PTClear();

      Assert.Equal(new[] { "Random Location" }, Names(combo));
      // Clearing keeps the Random Location item and selects it again.
      Assert.Equal(0, combo.SelectedIndex);
    }

    [Fact]
    public void Code2Country_answers_from_the_countries_list_or_Unknown()
    {
      var combo = Create();

      Assert.Equal("Andorra", combo.Code2Country("ad"));
      Assert.Equal("Unknown", combo.Code2Country("qz"));
    }

    [Fact]
    public void SelectedIndexChanging_cancelled_puts_the_selection_back()
    {
      var combo = Create();
      combo.PTAdd("fr");
      combo.PTAdd("de");
      int changed = 0;
      combo.SelectedIndexChanged += (s, e) => changed++;
      combo.SelectedIndexChanging += (s, e) => e.Cancel = true;

      combo.SelectedIndex = 1;

      // Cancelling restores the last accepted index and suppresses SelectedIndexChanged, so the
      // counter stays 0.
      Assert.Equal(0, combo.SelectedIndex);
      Assert.Equal(0, combo.LastAcceptedSelectedIndex);
      Assert.Equal(0, changed);
    }

    [Fact]
    public void SelectedIndexChanging_not_cancelled_lets_the_change_through()
    {
      var combo = Create();
      combo.PTAdd("fr");
      int changed = 0;
      combo.SelectedIndexChanged += (s, e) => changed++;
      combo.SelectedIndexChanging += (s, e) => { };

      combo.SelectedIndex = 1;

      // A handler that leaves Cancel false lets the index, the accepted index and the Changed
      // event all go through.
      Assert.Equal(1, combo.SelectedIndex);
      Assert.Equal(1, combo.LastAcceptedSelectedIndex);
      Assert.Equal(1, changed);
    }
  }
}
