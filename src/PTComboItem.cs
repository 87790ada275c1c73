/*
 * Plain data holder for one combo entry, created through Create and then filled in through the
 * interface setters.
 */
namespace PTcmbloc.Entities
{
  internal class PTComboItem: PTcmbloc.Entities.Interfaces.IPTComboItem
  {
    private string imageName;
    private string displayName;
    private string code;
    private bool gold;

    /// <summary>
    /// Returns the new entry typed as the interface, so callers see only the interface members.
    /// </summary>
    public static PTcmbloc.Entities.Interfaces.IPTComboItem Create()
    {
      return new PTComboItem();
    }

    /// <summary>
    /// The combo shows an entry through ToString, so the entry's DisplayName becomes the text in
    /// the list.
    /// </summary>
    public override string ToString()
    {
      return this.DisplayName;
    }

    #region IPTComboItem Members

    public string ImageName
    {
      get { return imageName; }
      set { imageName = value; }
    }

    public string DisplayName
    {
      get { return displayName; }
      set { displayName = value; }
    }

    public string Code
    {
      get { return code; }
      set { code = value; }
    }

    public bool Gold
    {
      get
      {
        return gold;
      }
      set
      {
        gold = value;
      }
    }

    #endregion

  }
}
