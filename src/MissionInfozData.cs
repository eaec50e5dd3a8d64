/*
 * Defines one serializable row of mission data: one float, thirty-one int and two string private
 * fields, each read and written through a public property with no logic. The class is the row type
 * for both MissionInfoz and MissionInfoz_JP, so adding, removing or renaming a field here changes
 * the stored layout of both assets at once. Several values come in sets, such as five numbered
 * reward-box clear counts and five numbered reward-info clear indexes, kept as separate fields
 * rather than arrays.
 */
using System;
using UnityEngine;

/// <summary>
/// Serializable lets Unity store these rows inside the dataArray of a MissionInfoz or
/// MissionInfoz_JP asset; removing it would stop the rows from being saved.
/// </summary>
[Serializable]
public class MissionInfozData
{
  /// <summary>
  /// Unity keys each stored value by the private field name, so renaming a field here, even while
  /// keeping its property name, loses that value in every asset already saved with this type.
  /// </summary>
  [UnityEngine.SerializeField]
  private float fbgposy;
  [UnityEngine.SerializeField]
  private int nbaselevel;
  [UnityEngine.SerializeField]
  private int nbgidx;
  [UnityEngine.SerializeField]
  private int nbosscleartime;
  [UnityEngine.SerializeField]
  private int ncheckopenconditionidx;
  [UnityEngine.SerializeField]
  private int nconstvip;
  [UnityEngine.SerializeField]
  private int nexp;
  [UnityEngine.SerializeField]
  private int nexprepeat;
  [UnityEngine.SerializeField]
  private int nghem;
  [UnityEngine.SerializeField]
  private int nghemrepeat;
  [UnityEngine.SerializeField]
  private int ngiftdescidx;
  [UnityEngine.SerializeField]
  private int ngifttitleidx;
  [UnityEngine.SerializeField]
  private int nhidden;
  [UnityEngine.SerializeField]
  private int nidx;
  [UnityEngine.SerializeField]
  private int nmissionnum;
  [UnityEngine.SerializeField]
  private int nmissiontype;
  [UnityEngine.SerializeField]
  private int nneedstp;
  /// <summary>
  /// nnextidx is a plain int; nothing in this class checks that it matches the nIdx of another row,
  /// so any code that uses it to find a row must handle a value that matches none.
  /// </summary>
  [UnityEngine.SerializeField]
  private int nnextidx;
  /// <summary>
  /// The five clear-count fields are numbered 0 to 4 and are not an array, so code that walks them
  /// by position must map each position to its property by hand, for example position 2 to
  /// nRewardBoxClearCount2; adding a sixth means a new field and a new property.
  /// </summary>
  [UnityEngine.SerializeField]
  private int nrewardboxclearcount0;
  [UnityEngine.SerializeField]
  private int nrewardboxclearcount1;
  [UnityEngine.SerializeField]
  private int nrewardboxclearcount2;
  [UnityEngine.SerializeField]
  private int nrewardboxclearcount3;
  [UnityEngine.SerializeField]
  private int nrewardboxclearcount4;
  [UnityEngine.SerializeField]
  private int nrewardboxrepeatcount;
  [UnityEngine.SerializeField]
  private int nrewardcount;
  /// <summary>
  /// The reward-info clear indexes use the same 0 to 4 numbering as the clear counts, but this
  /// class does not link a count to the index with the same suffix, so any pairing is up to the
  /// code that reads them.
  /// </summary>
  [UnityEngine.SerializeField]
  private int nrewardinfoclearidx0;
  [UnityEngine.SerializeField]
  private int nrewardinfoclearidx1;
  [UnityEngine.SerializeField]
  private int nrewardinfoclearidx2;
  [UnityEngine.SerializeField]
  private int nrewardinfoclearidx3;
  [UnityEngine.SerializeField]
  private int nrewardinfoclearidx4;
  [UnityEngine.SerializeField]
  private int nrewardinfoidx;
  [UnityEngine.SerializeField]
  private int nstagenum;
  [UnityEngine.SerializeField]
  private string szgiftdesc;
  [UnityEngine.SerializeField]
  private string szgifttitle;

  /// <summary>
  /// Every property below is a direct read or write of its field: no range check, no clamping and
  /// no null handling, so a negative count or a null string is kept as given.
  /// </summary>
  [ExposeProperty]
  public float fBgPosY
  {
    get
    {
      return this.fbgposy;
    }
    set
    {
      this.fbgposy = value;
    }
  }

  [ExposeProperty]
  public int nBaseLevel
  {
    get
    {
      return this.nbaselevel;
    }
    set
    {
      this.nbaselevel = value;
    }
  }

  [ExposeProperty]
  public int nBgIdx
  {
    get
    {
      return this.nbgidx;
    }
    set
    {
      this.nbgidx = value;
    }
  }

  [ExposeProperty]
  public int nBossClearTime
  {
    get
    {
      return this.nbosscleartime;
    }
    set
    {
      this.nbosscleartime = value;
    }
  }

  [ExposeProperty]
  public int nCheckOpenConditionIdx
  {
    get
    {
      return this.ncheckopenconditionidx;
    }
    set
    {
      this.ncheckopenconditionidx = value;
    }
  }

  [ExposeProperty]
  public int nConstVIP
  {
    get
    {
      return this.nconstvip;
    }
    set
    {
      this.nconstvip = value;
    }
  }

  [ExposeProperty]
  public int nExp
  {
    get
    {
      return this.nexp;
    }
    set
    {
      this.nexp = value;
    }
  }

  [ExposeProperty]
  public int nExpRepeat
  {
    get
    {
      return this.nexprepeat;
    }
    set
    {
      this.nexprepeat = value;
    }
  }

  [ExposeProperty]
  public int nGhem
  {
    get
    {
      return this.nghem;
    }
    set
    {
      this.nghem = value;
    }
  }

  [ExposeProperty]
  public int nGhemRepeat
  {
    get
    {
      return this.nghemrepeat;
    }
    set
    {
      this.nghemrepeat = value;
    }
  }

  [ExposeProperty]
  public int nGiftDescIdx
  {
    get
    {
      return this.ngiftdescidx;
    }
    set
    {
      this.ngiftdescidx = value;
    }
  }

  [ExposeProperty]
  public int nGiftTitleIdx
  {
    get
    {
      return this.ngifttitleidx;
    }
    set
    {
      this.ngifttitleidx = value;
    }
  }

  [ExposeProperty]
  public int nHidden
  {
    get
    {
      return this.nhidden;
    }
    set
    {
      this.nhidden = value;
    }
  }

  /// <summary>
  /// nIdx has no uniqueness check here; two rows in one array may carry the same value, so code
  /// searching the array by it must decide how to treat duplicates and misses.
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
  public int nMissionNum
  {
    get
    {
      return this.nmissionnum;
    }
    set
    {
      this.nmissionnum = value;
    }
  }

  [ExposeProperty]
  public int nMissionType
  {
    get
    {
      return this.nmissiontype;
    }
    set
    {
      this.nmissiontype = value;
    }
  }

  [ExposeProperty]
  public int nNeedSTP
  {
    get
    {
      return this.nneedstp;
    }
    set
    {
      this.nneedstp = value;
    }
  }

  [ExposeProperty]
  public int nNextIdx
  {
    get
    {
      return this.nnextidx;
    }
    set
    {
      this.nnextidx = value;
    }
  }

  /// <summary>
  /// Each numbered property reads and writes the field with the same digit; since all ten numbered
  /// fields are int, a wrong digit when editing one would compile and silently cross two slots.
  /// </summary>
  [ExposeProperty]
  public int nRewardBoxClearCount0
  {
    get
    {
      return this.nrewardboxclearcount0;
    }
    set
    {
      this.nrewardboxclearcount0 = value;
    }
  }

  [ExposeProperty]
  public int nRewardBoxClearCount1
  {
    get
    {
      return this.nrewardboxclearcount1;
    }
    set
    {
      this.nrewardboxclearcount1 = value;
    }
  }

  [ExposeProperty]
  public int nRewardBoxClearCount2
  {
    get
    {
      return this.nrewardboxclearcount2;
    }
    set
    {
      this.nrewardboxclearcount2 = value;
    }
  }

  [ExposeProperty]
  public int nRewardBoxClearCount3
  {
    get
    {
      return this.nrewardboxclearcount3;
    }
    set
    {
      this.nrewardboxclearcount3 = value;
    }
  }

  [ExposeProperty]
  public int nRewardBoxClearCount4
  {
    get
    {
      return this.nrewardboxclearcount4;
    }
    set
    {
      this.nrewardboxclearcount4 = value;
    }
  }

  /// <summary>
  /// nRewardBoxRepeatCount and nRewardCount are separate from the numbered sets above; this class
  /// keeps no relation between them, such as a count matching how many numbered slots hold values.
  /// </summary>
  [ExposeProperty]
  public int nRewardBoxRepeatCount
  {
    get
    {
      return this.nrewardboxrepeatcount;
    }
    set
    {
      this.nrewardboxrepeatcount = value;
    }
  }

  [ExposeProperty]
  public int nRewardCount
  {
    get
    {
      return this.nrewardcount;
    }
    set
    {
      this.nrewardcount = value;
    }
  }

  [ExposeProperty]
  public int nRewardInfoClearIdx0
  {
    get
    {
      return this.nrewardinfoclearidx0;
    }
    set
    {
      this.nrewardinfoclearidx0 = value;
    }
  }

  [ExposeProperty]
  public int nRewardInfoClearIdx1
  {
    get
    {
      return this.nrewardinfoclearidx1;
    }
    set
    {
      this.nrewardinfoclearidx1 = value;
    }
  }

  [ExposeProperty]
  public int nRewardInfoClearIdx2
  {
    get
    {
      return this.nrewardinfoclearidx2;
    }
    set
    {
      this.nrewardinfoclearidx2 = value;
    }
  }

  [ExposeProperty]
  public int nRewardInfoClearIdx3
  {
    get
    {
      return this.nrewardinfoclearidx3;
    }
    set
    {
      this.nrewardinfoclearidx3 = value;
    }
  }

  [ExposeProperty]
  public int nRewardInfoClearIdx4
  {
    get
    {
      return this.nrewardinfoclearidx4;
    }
    set
    {
      this.nrewardinfoclearidx4 = value;
    }
  }

  [ExposeProperty]
  public int nRewardInfoIdx
  {
    get
    {
      return this.nrewardinfoidx;
    }
    set
    {
      this.nrewardinfoidx = value;
    }
  }

  [ExposeProperty]
  public int nStageNum
  {
    get
    {
      return this.nstagenum;
    }
    set
    {
      this.nstagenum = value;
    }
  }

  /// <summary>
  /// szGiftDesc and szGiftTitle sit beside the int fields nGiftDescIdx and nGiftTitleIdx, but
  /// nothing here keeps a string and its index in step; setting one leaves the other unchanged, and
  /// both strings are null on a new instance until assigned.
  /// </summary>
  [ExposeProperty]
  public string szGiftDesc
  {
    get
    {
      return this.szgiftdesc;
    }
    set
    {
      this.szgiftdesc = value;
    }
  }

  [ExposeProperty]
  public string szGiftTitle
  {
    get
    {
      return this.szgifttitle;
    }
    set
    {
      this.szgifttitle = value;
    }
  }
}
