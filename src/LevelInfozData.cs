/*
 * Defines one serializable row of four int fields with plain get and set properties. nAccEXP and
 * nNeedEXP are stored separately and never computed from each other here, so changing one does not
 * update the other.
 */
using System;
using UnityEngine;

[Serializable]
public class LevelInfozData
{
  [UnityEngine.SerializeField]
  private int naccexp;
  [UnityEngine.SerializeField]
  private int nidx;
  [UnityEngine.SerializeField]
  private int nlevel;
  [UnityEngine.SerializeField]
  private int nneedexp;

  [ExposeProperty]
  public int nAccEXP
  {
    get
    {
      return this.naccexp;
    }
    set
    {
      this.naccexp = value;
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
  public int nLevel
  {
    get
    {
      return this.nlevel;
    }
    set
    {
      this.nlevel = value;
    }
  }

  [ExposeProperty]
  public int nNeedEXP
  {
    get
    {
      return this.nneedexp;
    }
    set
    {
      this.nneedexp = value;
    }
  }
}
