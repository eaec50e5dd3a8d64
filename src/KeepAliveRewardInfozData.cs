/*
 * Defines one serializable row with five int and two string fields, each exposed by a public
 * property that reads or writes it with no validation.
 */
using System;
using UnityEngine;

[Serializable]
public class KeepAliveRewardInfozData
{
  /// <summary>
  /// Unity saves these values under the private field names; renaming one loses its value in assets
  /// already stored.
  /// </summary>
  [UnityEngine.SerializeField]
  private int nidx;
  [UnityEngine.SerializeField]
  private int nkeepalive;
  [UnityEngine.SerializeField]
  private int nrewardamount;
  [UnityEngine.SerializeField]
  private int nrewardidx;
  [UnityEngine.SerializeField]
  private int nrewardtype;
  [UnityEngine.SerializeField]
  private string szdesc;
  [UnityEngine.SerializeField]
  private string szgiftkey;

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
  public int nKeepAlive
  {
    get
    {
      return this.nkeepalive;
    }
    set
    {
      this.nkeepalive = value;
    }
  }

  /// <summary>
  /// nRewardAmount, nRewardIdx and nRewardType are independent fields; nothing here checks that
  /// they form a consistent set, so any such rule must be kept by the code that reads the row.
  /// </summary>
  [ExposeProperty]
  public int nRewardAmount
  {
    get
    {
      return this.nrewardamount;
    }
    set
    {
      this.nrewardamount = value;
    }
  }

  [ExposeProperty]
  public int nRewardIdx
  {
    get
    {
      return this.nrewardidx;
    }
    set
    {
      this.nrewardidx = value;
    }
  }

  [ExposeProperty]
  public int nRewardType
  {
    get
    {
      return this.nrewardtype;
    }
    set
    {
      this.nrewardtype = value;
    }
  }

  [ExposeProperty]
  public string szDesc
  {
    get
    {
      return this.szdesc;
    }
    set
    {
      this.szdesc = value;
    }
  }

  [ExposeProperty]
  public string szGiftKey
  {
    get
    {
      return this.szgiftkey;
    }
    set
    {
      this.szgiftkey = value;
    }
  }
}
