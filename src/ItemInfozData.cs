/*
 * Defines one serializable row of item data: one float, twelve int and five string private fields,
 * each read and written through a public property whose name differs only in casing. There is no
 * logic between the fields; the class only carries values, and arrays of it are held in the
 * dataArray of the ItemInfoz asset, which Unity saves and loads along with these fields.
 */
using System;
using UnityEngine;

/// <summary>
/// Serializable lets Unity store instances inside another serialized object, such as the dataArray
/// of an ItemInfoz asset; without it the rows would not be saved with the asset.
/// </summary>
[Serializable]
public class ItemInfozData
{
  /// <summary>
  /// Unity stores each value under the private field name, not the property name, so renaming a
  /// field here loses its value in assets already saved with this type.
  /// </summary>
  [UnityEngine.SerializeField]
  private float fvalue;
  [UnityEngine.SerializeField]
  private int ngachainfozidx;
  [UnityEngine.SerializeField]
  private int ngachavalue;
  [UnityEngine.SerializeField]
  private int nicontype;
  [UnityEngine.SerializeField]
  private int nidx;
  [UnityEngine.SerializeField]
  private int nimmediatelyuse;
  [UnityEngine.SerializeField]
  private int nisperiod;
  [UnityEngine.SerializeField]
  private int nitemtype;
  [UnityEngine.SerializeField]
  private int nperiod;
  [UnityEngine.SerializeField]
  private int nregham;
  [UnityEngine.SerializeField]
  private int ntypevalue;
  [UnityEngine.SerializeField]
  private int nusableininventory;
  [UnityEngine.SerializeField]
  private int nused;
  [UnityEngine.SerializeField]
  private string szdescription;
  [UnityEngine.SerializeField]
  private string szitemdesc_key;
  [UnityEngine.SerializeField]
  private string szitemname;
  [UnityEngine.SerializeField]
  private string szitemname_key;
  [UnityEngine.SerializeField]
  private string sztypevalue_comment;

  /// <summary>
  /// Every property below reads or writes its field directly, with no range check or null handling,
  /// so a negative number or a null string is kept exactly as given.
  /// </summary>
  [ExposeProperty]
  public float fValue
  {
    get
    {
      return this.fvalue;
    }
    set
    {
      this.fvalue = value;
    }
  }

  [ExposeProperty]
  public int nGachaInfozIdx
  {
    get
    {
      return this.ngachainfozidx;
    }
    set
    {
      this.ngachainfozidx = value;
    }
  }

  [ExposeProperty]
  public int nGachaValue
  {
    get
    {
      return this.ngachavalue;
    }
    set
    {
      this.ngachavalue = value;
    }
  }

  [ExposeProperty]
  public int nIconType
  {
    get
    {
      return this.nicontype;
    }
    set
    {
      this.nicontype = value;
    }
  }

  /// <summary>
  /// Nothing in this class makes nIdx unique across the rows of an array, so code that searches
  /// rows by it must decide how to treat duplicates and values that match no row.
  /// </summary>
  [ExposeProperty]
  public int nIdx
  {
    get
    {
      return this.nidx;
    }
    set
    {
      this.nidx = value;
    }
  }

  [ExposeProperty]
  public int nImmediatelyUse
  {
    get
    {
      return this.nimmediatelyuse;
    }
    set
    {
      this.nimmediatelyuse = value;
    }
  }

  [ExposeProperty]
  public int nIsPeriod
  {
    get
    {
      return this.nisperiod;
    }
    set
    {
      this.nisperiod = value;
    }
  }

  [ExposeProperty]
  public int nItemType
  {
    get
    {
      return this.nitemtype;
    }
    set
    {
      this.nitemtype = value;
    }
  }

  [ExposeProperty]
  public int nPeriod
  {
    get
    {
      return this.nperiod;
    }
    set
    {
      this.nperiod = value;
    }
  }

  [ExposeProperty]
  public int nReGham
  {
    get
    {
      return this.nregham;
    }
    set
    {
      this.nregham = value;
    }
  }

  [ExposeProperty]
  public int nTypeValue
  {
    get
    {
      return this.ntypevalue;
    }
    set
    {
      this.ntypevalue = value;
    }
  }

  [ExposeProperty]
  public int nUsableInInventory
  {
    get
    {
      return this.nusableininventory;
    }
    set
    {
      this.nusableininventory = value;
    }
  }

  [ExposeProperty]
  public int nUsed
  {
    get
    {
      return this.nused;
    }
    set
    {
      this.nused = value;
    }
  }

  /// <summary>
  /// The string fields are null on an instance built with new until something assigns them, so
  /// readers of szDescription and the other string properties should allow for null.
  /// </summary>
  [ExposeProperty]
  public string szDescription
  {
    get
    {
      return this.szdescription;
    }
    set
    {
      this.szdescription = value;
    }
  }

  [ExposeProperty]
  public string szItemDesc_Key
  {
    get
    {
      return this.szitemdesc_key;
    }
    set
    {
      this.szitemdesc_key = value;
    }
  }

  [ExposeProperty]
  public string szItemName
  {
    get
    {
      return this.szitemname;
    }
    set
    {
      this.szitemname = value;
    }
  }

  [ExposeProperty]
  public string szItemName_Key
  {
    get
    {
      return this.szitemname_key;
    }
    set
    {
      this.szitemname_key = value;
    }
  }

  [ExposeProperty]
  public string szTypeValue_Comment
  {
    get
    {
      return this.sztypevalue_comment;
    }
    set
    {
      this.sztypevalue_comment = value;
    }
  }
}
