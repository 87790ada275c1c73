using System;
using System.ComponentModel;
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

    static string[] Names(PTComboBox combo)
    {
      return combo.Items.Cast<object>().Select(i => i.ToString()).ToArray();
    }

    [Fact]
    public void Created_as_the_designer_does_it_holds_and_selects_Random_Location()
    {
      var container = new Container();
      var combo = new PTComboBox(container);

      Assert.Same(combo, container.Components[0]);
      Assert.Equal(DrawMode.OwnerDrawFixed, combo.DrawMode);
      Assert.Equal(new[] { "Random Location" }, Names(combo));
      Assert.Equal(0, combo.SelectedIndex);
      Assert.Equal("**", combo.PTGetSelectedCode());
    }

    [Fact]
    public void PTAdd_adds_countries_in_any_case_named_by_RegionInfo_or_the_countries_list()
    {
      var combo = Create();
      combo.PTAdd("FR");
      combo.PTAdd("ad", true);
      combo.PTAdd("bt");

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

      Assert.Equal(new[] { "Random Location", "United States", "California", "France", "Germany", "Bavaria" }, Names(combo));
    }

    [Fact]
    public void PTAddSubregion_rejects_a_code_without_a_dot_and_a_duplicate()
    {
      var combo = Create();
      combo.PTAddSubregion("US.CA", "California");

      Assert.Throws<ApplicationException>(() => combo.PTAddSubregion("USCA", "California"));
      Assert.Throws<ApplicationException>(() => combo.PTAddSubregion("US.CA", "California"));
      Assert.Equal(3, combo.Items.Count);
    }

    [Fact]
    public void PTGetSelectedCode_answers_the_selected_items_code()
    {
      var combo = Create();
      combo.PTAddSubregion("US.CA", "California");
      combo.SelectedIndex = 2;

      Assert.Equal("US.CA", combo.PTGetSelectedCode());
    }

    [Fact]
    public void PTSetSelected_selects_the_item_with_that_code()
    {
      var combo = Create();
      combo.PTAdd("fr");
      combo.PTAdd("de");
      combo.PTSetSelected("de");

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

      Assert.Equal(1, combo.SelectedIndex);
      Assert.Equal(1, combo.LastAcceptedSelectedIndex);
      Assert.Equal(1, changed);
    }
  }
}
