/*
 * Holds the owner (schema) filter and the master-to-target owner mapping of a project. Both can be
 * saved to and loaded from XML. The filter keeps one item per exact user name in a dictionary. The
 * mapping keeps case-sensitive rows in a DataTable that can pair one master owner with several
 * target owners. Both XML setters ignore null or empty input, and otherwise clear the current
 * entries before loading.
 */
using System;
using System.Collections;
using System.Xml;
using System.Data;
using System.Collections.Generic;
using System.Text;
using SelsaRen.Common.Scripting;
using SelsaRen.Diff.Engine.Helper;

namespace SelsaRen.Diff.Engine
{
  #region OwnerFilter
  public class OwnerFilter
  {
    private OwnerFilterTable ownerFilter;
    
    internal OwnerFilter()
    {
      ownerFilter = new OwnerFilterTable();
    }

    public OwnerFilterTable Filter
    {
      get
      {
        return ownerFilter;
      }
      // A null assignment is ignored, so Filter never becomes null through this setter.
      set
      {
        if (null == value)
          return;

        ownerFilter = value;
      }
    }

    /// <summary>
    ///
    /// </summary>
    /// <param name="isChecked"></param>
    /// <param name="user"></param>
    /// <returns>
    /// true-if Owner has been added in owner filter
    /// false-if Owner is already listed is owner filter
    /// </returns>
    public bool Add(bool isChecked, string user)
    {
      return ownerFilter.Add(isChecked, user);
    }
    public bool AddNew(bool isChecked, string user)
    {
      return this.Add(isChecked, user);
    }

    public string AsXml
    {
      get
      {
        return ownerFilter.AsXml;
      }
      set
      {
        ownerFilter.AsXml = value;
      }
    }

    public bool Contains(string userName)
    {
      return ownerFilter.Contains(userName);
    }

    public void Clear()
    {
      ownerFilter.Clear();
    }
  }
  #endregion

  #region OwnerFilterItem
  public class OwnerFilterItem
  {
    public bool IsChecked
    {
        get;
        set;
    }

    public string UserName
    {
        get;
        set;
    }

    public OwnerFilterItem(bool isChecked, string userName)
    {
      this.IsChecked = isChecked;
      this.UserName = userName;
    }
  }
  #endregion

  #region OwnerFilterTable
  public class OwnerFilterTable
  {
    /// <summary>
    /// Keyed by user name with the default case-sensitive comparer, so "dbo" and "DBO" are two
    /// separate entries.
    /// </summary>
    private Dictionary<string, OwnerFilterItem> filterItems;
    
    internal OwnerFilterTable()
    {
      filterItems = new Dictionary<string, OwnerFilterItem>();
    }

    /// <summary>
    /// Duplicates are not replaced: a second Add with the same name keeps the first item's
    /// IsChecked value and returns false.
    /// </summary>
    public bool Add(bool isChecked, string user)
    {
      if (filterItems.ContainsKey(user))
      {
        return false;
      }

      filterItems.Add(user, new OwnerFilterItem(isChecked, user));
        
      return true;
    }

    public string AsXml
    {
      get
      {
        // Writes an OwnerFilter root with one User element per item. Checked is stored as "1" or
        // "0" and the name is XML-encoded.
        StringBuilder xmlBulder = new StringBuilder();

        xmlBulder.Append("<OwnerFilter>\r\n");
        foreach (OwnerFilterItem item in filterItems.Values)
        {
          xmlBulder.AppendFormat("\t<User Checked=\"{0}\" UserName=\"{1}\" />\r\n", item.IsChecked ? "1" : "0",
                                            XmlHelper.XmlEncode(item.UserName));
        }
        xmlBulder.Append("</OwnerFilter>\r\n");
        return xmlBulder.ToString();
      }
      set
      {
        // Null or empty text leaves the current items in place instead of clearing them.
        if (String.IsNullOrEmpty(value))
        {
          return;
        }

        Clear();

        XmlDocument xmlDoc = new XmlDocument();
        // With no resolver, external references in the text are not fetched while parsing.
        xmlDoc.XmlResolver = null;
        xmlDoc.LoadXml(value);

        // Reads User elements nested one level below an OwnerFilter child of the root. The loop
        // below reads User elements directly under the root, which is the form the getter writes.
        // Repeated names are skipped by Add.
        foreach (XmlElement elemUser in xmlDoc.DocumentElement.SelectNodes("./OwnerFilter/User"))
        {
          bool isChecked = "1" == elemUser.GetAttribute("Checked");
          string userName = elemUser.GetAttribute("UserName");
          this.Add(isChecked, userName);
        }
        //for backward compatibility
        foreach (XmlElement elemUser in xmlDoc.DocumentElement.SelectNodes("./User"))
        {
          bool isChecked = "1" == elemUser.GetAttribute("Checked");
          string userName = elemUser.GetAttribute("UserName");
          this.Add(isChecked, userName);
        }
      }
    }

    public bool Contains(string userName)
    {
      // A null or empty name counts as contained.
      if (String.IsNullOrEmpty(userName))
      {
        return true;
      }

      return filterItems.ContainsKey(userName);
    }

    public void Clear()
    {
      filterItems.Clear();
    }

    /// <summary>
    /// Builds new items, so changing IsChecked on the copy does not affect the original.
    /// </summary>
    public OwnerFilterTable Copy()
    {
      OwnerFilterTable newItem = new OwnerFilterTable();

      foreach (OwnerFilterItem item in filterItems.Values)
      {
        newItem.filterItems.Add(item.UserName, new OwnerFilterItem(item.IsChecked, item.UserName));
      }

      return newItem;
    }

    /// <summary>
    /// Returns the dictionary's live value collection, so later Add or Clear calls show through it.
    /// </summary>
    public ICollection<OwnerFilterItem> Items
    {
      get
      {
        return filterItems.Values;
      }
    }
  }
  #endregion

  #region OwnerMapping
  public class OwnerMapping
  {
    private const string Checked = "Checked";
    private const string OwnerMaster = "OwnerMaster";
    private const string OwnerTarget = "OwnerTarget";

    private DataTable ownerMapping;
    
    internal OwnerMapping()
    {
      ownerMapping = CreateMappingTable();
    }

    internal static DataTable CreateMappingTable()
    {
      DataTable dt = new DataTable("OwnerMapping");
      // Case-sensitive, so both Select lookups and the uniqueness check treat differently cased
      // owners as distinct.
      dt.CaseSensitive = true;
      // Here we add three DataColumns.
      dt.Columns.Add(Checked, Type.GetType("System.Boolean"));
      dt.Columns.Add(OwnerMaster, Type.GetType("System.String"));
      dt.Columns.Add(OwnerTarget, Type.GetType("System.String"));
      return dt;
    }
    public DataTable OwnersMap
    {
      get
      {
        return ownerMapping;
      }
      set
      {
        ownerMapping = value;
      }
    }
    /// <summary>
    /// Returns every target mapped from the given master, or null (not an empty array) when none
    /// match. The Checked column is not considered.
    /// </summary>
    public string[] GetMappedOwners(string ownerToBeMapped)
    {
      string[] rtn = null;
      DataRow[] rString = ownerMapping.Select("OwnerMaster=" + SqlHelper.SqlQuoted(ownerToBeMapped));
      if (rString.Length != 0)
      {
        rtn = new string[rString.Length];
        int offset = 0;
        foreach (DataRow rStr in rString)
        {
          rtn[offset] = (string)rStr[OwnerTarget];
          ++offset;
        }
      }
      return rtn;
    }
    public string[] GetMappedOwnersTargetToSource(string ownerToBeMapped)
    {
      string[] rtn = null;
      DataRow[] rString = ownerMapping.Select("OwnerTarget=" + SqlHelper.SqlQuoted(ownerToBeMapped));
      if (rString.Length != 0)
      {
        rtn = new string[rString.Length];
        int offset = 0;
        foreach (DataRow rStr in rString)
        {
          rtn[offset] = (string)rStr[OwnerMaster];
          ++offset;
        }
      }
      return rtn;
    }
    /// <summary>
    /// Returns the target of the first row whose master equals the input exactly, ignoring Checked.
    /// When no row matches, or the table is empty, the input itself is returned.
    /// </summary>
    public string GetMapppedOwner(string ownerToBeMapped)
    {
      if (ownerMapping.Rows.Count <= 0)
      {
        // no mapping -> return input parameter as default
        return ownerToBeMapped;
      }
      foreach (DataRow r in ownerMapping.Rows)
      {
        if ((string)r[OwnerMaster] == ownerToBeMapped)
          return ((string)r[OwnerTarget]);
      }
      return ownerToBeMapped;
    }
    public bool IsValidMapping(string ownerMaster, string ownerTarget)
    {
      return ownerMapping.Select("OwnerMaster=" + SqlHelper.SqlQuoted(ownerMaster) + " And OwnerTarget=" + SqlHelper.SqlQuoted(ownerTarget)).Length != 0;
    }

    /// <summary>
    /// Only the exact master/target pair must be unique, so one master can map to several targets.
    /// </summary>
    public bool Add(bool isChecked, string ownerMaster, string ownerTarget)
    {
      //Uniqe pair of ownerMaster and ownerTarget is needed
      if (ownerMapping.Select("OwnerMaster=" +
        SqlHelper.SqlQuoted(ownerMaster) + " And OwnerTarget=" + SqlHelper.SqlQuoted(ownerTarget)).Length != 0)
        return false;

      DataRow r = ownerMapping.NewRow();
      r.BeginEdit();
      r[Checked] = isChecked;
      r[OwnerMaster] = ownerMaster;
      r[OwnerTarget] = ownerTarget;
      r.EndEdit();
      ownerMapping.Rows.Add(r);
      return true;
    }

    public bool Add(string ownerMaster, string ownerTarget)
    {
      return this.Add(true, ownerMaster, ownerTarget);
    }

    public string AsXml
    {
      get
      {
        StringBuilder xmlBuilder = new StringBuilder();

        xmlBuilder.Append("<OwnerMappings>\r\n");

        foreach (DataRow row in ownerMapping.Rows)
        {
          // A row with a null Checked value is written as "1", the same as checked.
          xmlBuilder.AppendFormat("\t<OwnerMapping Checked=\"{0}\" OwnerMaster=\"{1}\" OwnerTarget=\"{2}\" />\r\n"
                          , row.IsNull(Checked) ? "1" : ((bool)row[Checked] ? "1" : "0")
                          , XmlHelper.XmlEncode(row[OwnerMaster].ToString())
                          , XmlHelper.XmlEncode(row[OwnerTarget].ToString()));
        }

        xmlBuilder.Append("</OwnerMappings>\r\n");

        return xmlBuilder.ToString();
      }
      set
      {
        if (string.IsNullOrEmpty(value))
        {
          return;
        }

        // Rows are removed before parsing. The nested and the root-level OwnerMapping elements are
        // both added, and repeated pairs are skipped by Add.
        ownerMapping.Clear();
        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.XmlResolver = null;
        xmlDoc.LoadXml(value);
        foreach (XmlElement elemUser in xmlDoc.DocumentElement.SelectNodes("./OwnerMappings/OwnerMapping"))
        {
          bool isChecked = "1" == elemUser.GetAttribute(Checked);
          string ownerMaster = elemUser.GetAttribute(OwnerMaster);
          string ownerTarget = elemUser.GetAttribute(OwnerTarget);
          Add(isChecked, ownerMaster, ownerTarget);
        }
        // backward compatibility
        foreach (XmlElement elemUser in xmlDoc.DocumentElement.SelectNodes("./OwnerMapping"))
        {
          bool isChecked = "1" == elemUser.GetAttribute(Checked);
          string ownerMaster = elemUser.GetAttribute(OwnerMaster);
          string ownerTarget = elemUser.GetAttribute(OwnerTarget);
          Add(isChecked, ownerMaster, ownerTarget);
        }
      }
    }
  }
  #endregion
}
