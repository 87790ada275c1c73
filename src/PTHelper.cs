/*
 * Helpers for the combo: they scan its item collection for PTComboItem entries by exact,
 * case-sensitive code, build filled-in entries, and load a code-to-name table from an embedded
 * resource. Items of other types are skipped by both scans.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using PTcmbloc.Entities.Interfaces;
using PTcmbloc.Entities;
using System.IO;

namespace PTcmbloc
{
  internal static class PTHelper
  {
    internal static bool IsDuplicateTheCode(ComboBox.ObjectCollection cbitems, string countrycode)
    {
      foreach (object item in cbitems)
      {
        if (item is PTComboItem &&
           ((IPTComboItem)item).Code == countrycode)
          return true;
      }
      return false;
    }


    internal static IPTComboItem CreatePTComboItem(string displayname, string imagename, string code, bool gold)
    {
      var cbi = PTComboItem.Create();
      cbi.DisplayName = displayname;
      cbi.ImageName = imagename;
      cbi.Code = code;
      cbi.Gold = gold;
      return cbi;

    }


    internal static Dictionary<string, string> GetCountriesNames()
    {
      Dictionary<string, string> ret = new Dictionary<string, string>();
      Assembly thisExe;
      thisExe = Assembly.GetExecutingAssembly();
      // A null stream means no embedded resource has this exact name.
      Stream thestream = thisExe.GetManifestResourceStream("PTcmbloc.countries.txt");
      if (thestream == null)
        throw new ApplicationException("Countries resources were not found");

      StreamReader reader = new StreamReader(thestream);
      string line;
      char[] delimiters = new[] { ';' };
      string[] values;
      try
      {
        while (reader.Peek() >= 0)
        {
          line = reader.ReadLine();
          if (line.Length > 3)
          {
            // Split at the first semicolon only; the text after it is the key, e.g. a line
            // 'Name;XX' maps XX to Name.
            values = line.Split(delimiters, 2);
            ret.Add(values[1], values[0]);
          }
        }
        return ret;
      }
      catch (Exception ex)
      {
        // A line without a semicolon or a repeated key also ends up here.
        throw new ApplicationException(string.Format("Error reading country resource file: {0}", ex.Message));
      }
    }


    /// <summary>
    /// Obtiene el indice del item del combobox para insertar un subregion
    /// justo a continuacion del pais.
    /// </summary>
    /// <param name="countrycode"></param>
    /// <returns></returns>
    internal static int GetCountryIndex(ComboBox.ObjectCollection cbitems, string countrycode)
    {

      // A match at index 2 returns 3, so each new subregion lands directly under its country,
      // ahead of ones inserted earlier.
      for (int i = 0; i < cbitems.Count; i++)
      {
        if (cbitems[i] is PTComboItem &&
          ((IPTComboItem)cbitems[i]).Code == countrycode)
          return i + 1;
      }
      throw new ApplicationException("Subregion can not be inserted. Country was not found!");
    }

  }

}
