/*
 * Describes one combo entry: image name, shown text, code and gold marker.
 */
namespace PTcmbloc.Entities.Interfaces
{
  public interface IPTComboItem
  {
    string ImageName { get; set; }
    string DisplayName { get; set; }
    string Code { get; set; }
    bool Gold { get; set; }

  }
}
