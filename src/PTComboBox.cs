using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using PTcmbloc.Entities.Interfaces;
using PTcmbloc.Entities;
using PTcmbloc.Properties;

namespace PTcmbloc
{

  [System.Drawing.ToolboxBitmap(typeof(System.Windows.Forms.ComboBox))]
  public class PTComboBox : ComboBox 
  {


    /* El evento Cancel SelectedIndexChanging es necesario
     si se cancela el evento, ya que SelectedIndexChanged
     se ejecuta luego de SelectedIndexChanging
     */
    public event System.ComponentModel.CancelEventHandler SelectedIndexChanging;


    /// <summary>
    /// Ultimo indice aceptado
    /// por el evento "SelectedIndexChanging"
    /// Propiedad necesaria cuando el evento "SelectedIndexChanging"
    /// es cancelado.
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    public int LastAcceptedSelectedIndex { get; private set; }


    protected void OnSelectedIndexChanging(System.ComponentModel.CancelEventArgs e)
    {
      if (SelectedIndexChanging != null)
        SelectedIndexChanging(this, e);
    }

    protected override void OnSelectedIndexChanged(EventArgs e)
    {

      // Setting SelectedIndex back below re-enters this method. The index then equals
      // LastAcceptedSelectedIndex, so this guard stops the recursion and a second Changing event.
      if (LastAcceptedSelectedIndex != SelectedIndex)
      {
        System.ComponentModel.CancelEventArgs cee = new System.ComponentModel.CancelEventArgs();
        OnSelectedIndexChanging(cee);
        if (!cee.Cancel)
        {
          LastAcceptedSelectedIndex = SelectedIndex;
          base.OnSelectedIndexChanged(e);
        }
        else
        {
          // The base handler is never called on this path, so SelectedIndexChanged subscribers
          // never see a rejected index.
          SelectedIndex = LastAcceptedSelectedIndex;
        }

      }
    }

    IDictionary<string, string> _missingCountriesDic = new Dictionary<string, string>();
    int _imagenWidth = 10;
    private readonly int _topmargin;
    int _indentFixedpixel = 5;
    Brush fore_color;
    Brush back_color;
    private System.ComponentModel.IContainer components;


    public PTComboBox() : this(null)
    {
    }


    public PTComboBox(System.ComponentModel.IContainer container)
    {
      // icontainer.Add() is requerid if
      // we want at design time always keep the
      // record sequence order.
      if (container != null)
        container.Add(this);
      InitializeComponent();
      DrawMode = DrawMode.OwnerDrawFixed;
      // -1 matches an empty list, so the first selection of index 0 passes the inequality guard.
      LastAcceptedSelectedIndex = -1;
      this.DoubleBuffered = true;
      // Fallback names for codes that RegionInfo rejects. This throws if the embedded countries
      // file is missing.
      _missingCountriesDic = PTHelper.GetCountriesNames();
      // The text column starts 2 px past the placeholder flag; a 16 px wide image gives 18.
      _imagenWidth = Resources.xx.Width + 2;
      // _topmargin stays 0 unless the control is at least 2 px taller than the image. A height of
      // 21 and an image of 11 give a margin of 10 and an offset of 2.
      int marg = this.Bounds.Height - Resources.xx.Height;
      if (marg > 1)
        _topmargin = marg / 4;

      // The list always starts with the random entry at index 0, and PTClear restores this.
      this.PTAdd("**");
      this.SelectedIndex = 0;
    }


    protected override void OnDrawItem(DrawItemEventArgs e)
    {
      fore_color = new SolidBrush(e.ForeColor);

      e.DrawBackground();
      e.DrawFocusRectangle();

      // Index -1 is the edit area with nothing selected, so only Text is drawn.
      if (e.Index < 0)
      {
        e.Graphics.DrawString(this.Text, e.Font, fore_color, e.Bounds.Left, e.Bounds.Top);
        base.OnDrawItem(e);
        return;
      }

      // This is an exact type match, so a subclass of PTComboItem is drawn through ToString below.
      if (Items[e.Index].GetType() == typeof(PTComboItem))
      {
        var cbi = (IPTComboItem)Items[e.Index];

        CResources resxhelper = new CResources();
        if (cbi.ImageName != string.Empty)
        {
          Image img = resxhelper.GetImage(cbi.ImageName);
          // An unknown flag falls back to the placeholder image.
          if (img == null)// Image not found
            img = Resources.xx;

          //TO PAINT THE BLANK CASE OF THE COMBOBOX
          if (!((e.State & DrawItemState.ComboBoxEdit) == DrawItemState.ComboBoxEdit) & !(cbi.Code.Length == 2))
          {
            // In the open list only two-letter country rows keep their flag. "**" and subregion
            // rows are instead indented by _indentFixedpixel further down.
            img = null;
          }


          if (img != null)
          {
            e.Graphics.DrawImage(img, e.Bounds.Left + 1, e.Bounds.Top + _topmargin);
          }

        }

        // Draw gold logo
        if (cbi.Gold)
        {
          // A "gold" image resource is required. Without it, gold is null and gold.Width throws.
          Image gold = resxhelper.GetImage("gold");
          e.Graphics.DrawImage(gold, e.Bounds.Right - gold.Width - 3, e.Bounds.Top);
        }


      /* Si es un aleatorio debe ir correjido a la izquierda.
       * Si no tiene bandera tambien
       */
        if (cbi.Code.Length == 2 ||
          (e.State & DrawItemState.ComboBoxEdit) == DrawItemState.ComboBoxEdit
          )
          e.Graphics.DrawString(cbi.DisplayName, this.Font, fore_color, e.Bounds.Left + _imagenWidth, e.Bounds.Top);
        else
           e.Graphics.DrawString(cbi.DisplayName, this.Font, fore_color, e.Bounds.Left + (_imagenWidth+_indentFixedpixel), e.Bounds.Top);

      }
      else
        e.Graphics.DrawString(Items[e.Index].ToString(), e.Font, fore_color, e.Bounds.Left + _imagenWidth, e.Bounds.Top);

      fore_color.Dispose();

      base.OnDrawItem(e);

    }




    /// <summary>
    /// Add country code to combo.
    /// </summary>
    /// <param name="countrycode"></param>
    ///
    public void PTAdd(string countrycode)
    {
      PTAdd(countrycode, false);
    }

    /// <summary>
    /// Add country code to combo.
    /// </summary>
    /// <param name="countrycode"></param>
    /// <param name="gold">Gold members</param>
    public void PTAdd(string countrycode, bool gold)
    {
      // Codes are stored lowercase, so "US" and "us" count as duplicates and flag names are always
      // lowercase.
      countrycode = countrycode.ToLowerInvariant();

      if (PTHelper.IsDuplicateTheCode(this.Items, countrycode))
        throw new ApplicationException("Duplicate Value");

      // "**" skips both the length check and the RegionInfo lookup.
      if (countrycode == "**")
      {
        Items.Add(PTHelper.CreatePTComboItem("Random Location", "flag_random", countrycode, gold));
      }
      else
      {
        if (countrycode.Length != 2)
          throw new ApplicationException("Invalid length contry code");


        string displayname;
        try
        {
          // RegionInfo throws for codes it does not know, and the catch then looks the code up in
          // the countries file using the uppercase form.
          System.Globalization.RegionInfo regionInfo = new System.Globalization.RegionInfo(countrycode);
          displayname = regionInfo.DisplayName;
          IPTComboItem cbi = PTHelper.CreatePTComboItem(displayname, "flag_" + countrycode, countrycode, gold);
          Items.Add(cbi);
        }
        catch (Exception)
        {
          if (!_missingCountriesDic.TryGetValue(countrycode.ToUpperInvariant(), out displayname))
            throw new ApplicationException("Country code not Found: " + countrycode.ToUpperInvariant());

          IPTComboItem cbi = PTHelper.CreatePTComboItem(displayname, "flag_" + countrycode, countrycode, gold);
          Items.Add(cbi);

        }
      }

    }

    /// <summary>
    /// Add subregion (state) data to combo.
    /// </summary>
    /// <param name="subregioncode">XX.XXX XX from Country code. XXX from Country code</param>
    /// <param name="subregionstring">Region Name</param>
    public void PTAddSubregion(string subregioncode, string subregionstring)
    {
      PTAddSubregion(subregioncode, subregionstring, false);
    }


    /// <example>
    /// Add subregion (state) data to combo.
    /// PTAddSubregion("US.CA","California", true);
    /// Gold = true
    /// </example>
    public void PTAddSubregion(string subregioncode, string subregionstring, bool gold)
    {
      // Only the part before the first '.' is taken as the country, so "US.CA" gives "us".
      if (subregioncode.IndexOf('.') < 0)
        throw new ApplicationException("subregioncode missing char '.'");


      // This check uses the code as given, so "US.CA" and "us.ca" are both accepted.
      if (PTHelper.IsDuplicateTheCode(this.Items, subregioncode))
        throw new ApplicationException("Duplicate Value");


      string[] code = subregioncode.Split('.');

      var countrycode = code[0].ToLowerInvariant();

      // A missing parent country is added first. An invalid country part makes PTAdd throw before
      // the subregion is added.
      if (!PTHelper.IsDuplicateTheCode(this.Items, countrycode))
        this.PTAdd(countrycode);

      IPTComboItem cbi = PTHelper.CreatePTComboItem(subregionstring, "flag_" + countrycode, subregioncode, gold);
      // Each subregion goes directly after its country, so adding US.CA and then US.TX lists us,
      // US.TX, US.CA.
      var indextoinsert = PTHelper.GetCountryIndex(this.Items, countrycode);
      Items.Insert(indextoinsert, cbi);

    }

    /// <summary>
    /// Retorna el ocod del item del combobox.
    /// </summary>
    /// <returns></returns>
    public string PTGetSelectedCode()
    {
      if (SelectedIndex >= 0 && Items[SelectedIndex] is PTComboItem)
        return ((IPTComboItem)Items[SelectedIndex]).Code;
      else
        return this.Text;
    }

    /// <summary>
    /// Clear all the items of Combobox.
    /// Add random item.
    /// Sel selection to the random item.
    /// </summary>
    public void PTClear()
    {
      this.Items.Clear();
      this.PTAdd("**");
      this.SelectedIndex = 0;

    }

    public void PTSetSelected(string code)
    {

      int index = 0;

      // Every item is cast to IPTComboItem, so a plain object in Items throws here. The match is
      // case-sensitive, and no match leaves the selection unchanged.
      foreach (IPTComboItem item in Items)
      {

        if (item.Code == code)
        {
          this.SelectedIndex = index;
          break;
        }

        index++;
      }

    }


    /// <summary>
    /// devuelve el Nombre completo del pais segunn su codigo de 2 caracteres (ISO 3166)
    /// </summary>
    /// <param name="code"></param>
    /// <returns></returns>
    public string Code2Country(string code)
    {
      // This re-reads the embedded file on each call and never consults RegionInfo.
      var missingdict = PTHelper.GetCountriesNames();
      string country;
      if (!missingdict.TryGetValue(code.ToUpperInvariant(), out country))
        return "Unknown";

      return country;

    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
        components.Dispose();
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      components = new System.ComponentModel.Container();
    }

  }

}
