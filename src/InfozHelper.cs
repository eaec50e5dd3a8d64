/*
 * Scene-level helper for stage data. Awake publishes the instance, and SetStageInfoz stores the
 * table in a static field. GetStageInfo finds a stage in that table, and CanSally decides whether
 * a card may enter a stage. SetStageInfoz has to run before GetStageInfo.
 */
using UnityEngine;

public class InfozHelper : MonoBehaviour {

    /// <summary>
    /// Static, so a table set through one instance is visible through any later one.
    /// </summary>
    static StageInfoz __stageInfoz;
    static InfozHelper __instance = null;

    public static InfozHelper Instance
    {
        get
        {
            return __instance;
        }
    }

    void Awake()
    {
        // The most recent Awake wins; Instance is null until one has run.
        __instance = this;
    }

    public void SetStageInfoz(StageInfoz infoz)
    {
        __stageInfoz = infoz;
    }

    public StageInfozData GetStageInfo(int missionType,  int stage)
    {
        // Linear scan returning the first entry matching both mission type and stage number, or
        // null when none does.
        for (int i = 0; i < __stageInfoz.dataArray.Length; i++)
        {

            if ((__stageInfoz.dataArray[i].nMissionType == missionType) && (__stageInfoz.dataArray[i].nStageNum == stage))
            {
                return __stageInfoz.dataArray[i];
            }
        }

        return null;
    }

    public bool CanSally(StageInfozData stageInfozData, int playingCardIdx)
    {
        // Resolves the card index to its data, then applies the rules of the overload below.
        PlayingCardInfozData playingCardInfozData = GameData.playingCards.GetPlayingCard(playingCardIdx);
        return CanSally(stageInfozData, playingCardInfozData);
    }

    public bool CanSally(StageInfozData stageInfozData, PlayingCardInfozData playingCardInfozData)
    {
        // Missing stage or card data never blocks entry.
        if (stageInfozData == null)
            return true;

        if (playingCardInfozData == null)
            return true;

        // 카드속성으로 출격 가능여부
        
        switch (playingCardInfozData.nElementalType)
        {            
            // A zero flag for the card's element refuses it, any nonzero value allows it, and
            // unlisted elements skip this check.
            case (int)Card.ElementalType.FIRE:
                if (stageInfozData.nEnterFire == 0)
                    return false;
                break;
            case (int)Card.ElementalType.WOOD:
                if (stageInfozData.nEnterWood == 0)
                    return false;
                break;
            case (int)Card.ElementalType.WATER:
                if (stageInfozData.nEnterWater == 0)
                    return false;
                break;
            case (int)Card.ElementalType.LIGHT:
                if (stageInfozData.nEnterLight == 0)
                    return false;
                break;
            case (int)Card.ElementalType.DARK:
                if (stageInfozData.nEnterDark == 0)
                    return false;
                break;
        }

        // 카드 타입으로 출격 가능여부

        switch (playingCardInfozData.nType)
        {
            // Card type is checked the same way, e.g. a FIRE SF card passes with nEnterFire 1 but
            // is refused when nEnterSF is 0.
            case (int)Card.CardType.SF:
                if (stageInfozData.nEnterSF == 0)
                    return false;
                break;

            case (int)Card.CardType.NF:
                if (stageInfozData.nEnterNF == 0)
                    return false;
                break;

            case (int)Card.CardType.AC:
                if (stageInfozData.nEnterAC == 0)
                    return false;
                break;

            case (int)Card.CardType.DB:
                if (stageInfozData.nEnterDB == 0)
                    return false;
                break;
		}


        // Reached only when neither check refused the card.
        return true;
    }
}
