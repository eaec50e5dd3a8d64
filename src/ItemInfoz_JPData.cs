/*
 * Defines a serializable row type with the same eighteen fields and properties, under the same
 * names and types, as ItemInfozData, yet as a separate class. A value of one type cannot be
 * assigned to a variable of the other, so moving data between them means copying each property.
 * Each property is a direct read or write of its private field with no logic.
 */
using System;
using UnityEngine;

/// <summary>
/// Serializable lets Unity store these rows as elements of an array field on a serialized object;
/// removing it would stop them from being saved.
/// </summary>
[Serializable]
public class ItemInfoz_JPData
{
  /// <summary>
  /// Stored values are keyed by these private field names, so renaming a field loses its data in
  /// assets already saved with this type, even if the property keeps its name.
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
  /// No property here validates its input; whatever a setter receives, including zero, negative
  /// values or null strings, is stored unchanged.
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
  /// nIdx is a plain int with no uniqueness rule in this class, so lookups by it must handle
  /// repeats and misses themselves.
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
  /// String fields start as null when an instance is made with new and stay so until assigned, so
  /// readers of szDescription and the other string properties should not assume a value.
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
