/*
 * Defines one serializable row of two int and two string fields, each with a plain property. The
 * string fields stay null on an instance made with new until assigned, so readers of
 * szWeaponDescKey or szSubWeaponDescKey should allow for null.
 */
using System;
using UnityEngine;

[Serializable]
public class LoadingCardInfozData
{
  [UnityEngine.SerializeField]
  private int ncardidx;
  [UnityEngine.SerializeField]
  private int nidx;
  [UnityEngine.SerializeField]
  private string szsubweapondesckey;
  [UnityEngine.SerializeField]
  private string szweapondesckey;

  [ExposeProperty]
  public int nCardIdx
  {
    get
    {
      return this.ncardidx;
    }
    set
    {
      this.ncardidx = value;
    }
  }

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
  public string szSubWeaponDescKey
  {
    get
    {
      return this.szsubweapondesckey;
    }
    set
    {
      this.szsubweapondesckey = value;
    }
  }

  [ExposeProperty]
  public string szWeaponDescKey
  {
    get
    {
      return this.szweapondesckey;
    }
    set
    {
      this.szweapondesckey = value;
    }
  }
}
