using UnityEngine;

// The battle scene "Game": the background, the player with its squad, the enemy pattern and mission managers, the
// bomb and item managers and the in-battle UI (GameUI with its result screen). Everything not set here is a blank
// child, as an empty scene gives.
public static partial class Scenes
{
    static void RegisterGame()
    {
        EngineHost.RegisterScene("Game", BuildGame);
    }

    static GameObject Child(Transform parent, string name, params System.Type[] components)
    {
        GameObject go = new GameObject(name, components);
        go.transform.parent = parent;
        return go;
    }

    // A squad card button with its card view (the shared card item prefab).
    static PlaneCardBtnUI CardButton(Transform parent, string name)
    {
        PlaneCardBtnUI btn = Child(parent, name, typeof(PlaneCardBtnUI)).GetComponent<PlaneCardBtnUI>();
        btn.CardItem = CardView(btn.transform);
        return btn;
    }

    // An instance of the shared card item prefab under parent.
    static PlayingCardItem CardView(Transform parent)
    {
        GameObject card = Object.Instantiate(Resources.Load<GameObject>("Prefabs/PlayingCardItem"));
        card.transform.parent = parent;
        return card.GetComponent<PlayingCardItem>();
    }

    static AudioClipName Sound(string clipName)
    {
        AudioClipName clip = ScriptableObject.CreateInstance<AudioClipName>();
        clip.clipName = clipName;
        return clip;
    }

    static void BuildGame()
    {
        // The game camera looks down on the x-z play field (screen right is -x, screen up is -z), over the Touch-layer
        // plane that the player's drag rays hit.
        GameObject cam = new GameObject("Main Camera", typeof(Camera));
        cam.tag = "MainCamera";
        cam.transform.position = new Vector3(0, 10, 0);
        cam.transform.rotation = Quaternion.Euler(90, 180, 0);
        GameObject touchPlane = new GameObject("TouchPlane", typeof(BoxCollider));
        touchPlane.layer = LayerMask.NameToLayer("Touch");
        touchPlane.transform.position = new Vector3(0, -20, 0);
        touchPlane.GetComponent<BoxCollider>().size = new Vector3(40, 0.01f, 40);

        // Three scrolling sections, each with its renderer.
        BackgroundManager background = new GameObject("BackgroundManager", typeof(BackgroundManager)).GetComponent<BackgroundManager>();
        background.backgrounds = new Background[3];
        for (int i = 0; i < 3; i++)
        {
            Background section = Child(background.transform, "Background" + i, typeof(Background)).GetComponent<Background>();
            section.view = Child(section.transform, "View", typeof(MeshRenderer)).GetComponent<MeshRenderer>();
            background.backgrounds[i] = section;
        }
        background.Clouds = new Transform[0];

        // The player craft: its hit box (a trigger) and, wider, the danger-shot trigger that counters enemy bullets.
        GameObject player = new GameObject("Player", typeof(Player), typeof(BoxCollider));
        player.transform.position = new Vector3(0, 0, -0.3f);
        BoxCollider hitBox = player.GetComponent<BoxCollider>();
        hitBox.isTrigger = true;
        hitBox.size = new Vector3(0.15f, 1f, 0.15f);
        GameObject danger = Child(player.transform, "DangerShot", typeof(PlayerDangerShot), typeof(BoxCollider));
        danger.GetComponent<BoxCollider>().isTrigger = true;
        danger.GetComponent<BoxCollider>().size = new Vector3(0.5f, 1f, 0.5f);
        danger.GetComponent<PlayerDangerShot>().clips = new AudioClip[] { Resources.Load<AudioClip>("Sound/DangerShot") };
        // The shield, off until a shield item or a pattern (PatternManager) switches it on.
        player.GetComponent<Player>().ShieldObj = Child(player.transform, "ShieldObj");
        player.GetComponent<Player>().ShieldObj.SetActive(false);

        // The squad: six plane slots (slot 5 is the friend's wingman) and their card buttons.
        PlayerPlanes squad = new GameObject("PlayerPlanes", typeof(PlayerPlanes)).GetComponent<PlayerPlanes>();
        squad.planes = new PlayerPlane[GlobalVariables.CardMaxInGame];
        squad.btns = new PlaneCardBtnUI[GlobalVariables.CardMaxInGame];
        for (int i = 0; i < squad.planes.Length; i++)
        {
            PlayerPlane plane = Child(squad.transform, "Plane" + i, typeof(PlayerPlane), typeof(PlayerPlaneNextWave)).GetComponent<PlayerPlane>();
            plane.launcher = Child(plane.transform, "Launcher", typeof(PlayerBulletLauncher)).GetComponent<PlayerBulletLauncher>();
            squad.planes[i] = plane;
            squad.btns[i] = CardButton(squad.transform, "CardBtn" + i);
        }
        squad.FriendWingmanIcon = CardButton(squad.transform, "FriendWingmanIcon");
        squad.SkillBtnSound = Sound("SE_SkillBtn");
        squad.SkillCutSceneSound = Sound("SE_SkillCutScene");

        // The enemy waves, with the wave banner and the boss cut-in (both play an animation).
        PatternManager pattern = new GameObject("PatternManager", typeof(PatternManager)).GetComponent<PatternManager>();
        pattern.waveNoti = Child(pattern.transform, "WaveNoti", typeof(WaveNoti)).GetComponent<WaveNoti>();
        pattern.waveNoti.animObj = Child(pattern.waveNoti.transform, "Anim", typeof(Animation));
        pattern.bossCutScene = Child(pattern.transform, "BossCutScene", typeof(BossCutScene)).GetComponent<BossCutScene>();
        pattern.bossCutScene.warning = Child(pattern.bossCutScene.transform, "Warning", typeof(Animation));
        pattern.BossCutSceneSound = Sound("SE_BossCutScene");
        pattern.BossBGM = Sound("BGM_Boss");

        MissionManager mission = new GameObject("MissionManager", typeof(MissionManager)).GetComponent<MissionManager>();
        mission.MissionBGM = Sound("BGM_Mission");
        mission.RaidBGM = Sound("BGM_Raid");
        mission.RVRBGM = Sound("BGM_RVR");
        new GameObject("BombManager", typeof(BombManager));
        ItemManager items = new GameObject("ItemManager", typeof(ItemManager)).GetComponent<ItemManager>();

        // The HUD and, under it, the result screen: its six reward boxes with their cards, the raid's five member rows,
        // and the animated parts its reveal waits on.
        GameUI ui = new GameObject("GameUI", typeof(GameUI)).GetComponent<GameUI>();
        // The active-skill button (pulse tween, cooldown fill, shine): a press fires the flying plane's active skill.
        ActiveSkillBtnUI skill = Child(ui.transform, "SkillBtn", typeof(ActiveSkillBtnUI), typeof(UIButton), typeof(BoxCollider)).GetComponent<ActiveSkillBtnUI>();
        skill.tweener = Child(skill.transform, "Icon", typeof(TweenScale)).GetComponent<TweenScale>();
        skill.foreground = Child(skill.transform, "Foreground", typeof(UISprite)).GetComponent<UISprite>();
        skill.shineAnim = Child(skill.transform, "Shine", typeof(Animation)).GetComponent<Animation>();
        EventDelegate.Add(skill.GetComponent<UIButton>().onClick, skill.OnClickedBtn);
        ui.SkillBtn = skill.gameObject;
        ui.SkillCollider = skill.GetComponent<BoxCollider>();
        // The bomb button (the bombs left; a press uses one), the helper button (the friend's wingman) and the squad's
        // card buttons (a press changes to that plane; the second unit's is the one the tutorial points at).
        SkillBtnUI bomb = Child(ui.transform, "BombBtn", typeof(SkillBtnUI), typeof(UIButton), typeof(BoxCollider)).GetComponent<SkillBtnUI>();
        EventDelegate.Add(bomb.GetComponent<UIButton>().onClick, squad.UseSkill);
        squad.SkillBtn = items.skillBtnUI = bomb;
        ui.BombBtn = bomb.gameObject;
        ui.BombCollider = bomb.GetComponent<BoxCollider>();
        ui.HelperBtn = Child(ui.transform, "HelperBtn", typeof(UIButton), typeof(BoxCollider));
        EventDelegate.Add(ui.HelperBtn.GetComponent<UIButton>().onClick, squad.UseWingman);
        ui.HelperCollider = ui.HelperBtn.GetComponent<BoxCollider>();
        foreach (PlaneCardBtnUI btn in squad.btns)
            EventDelegate.Add(btn.gameObject.AddComponent<UIButton>().onClick, btn.OnBtnClicked);
        ui.SecondUnitBtn = squad.btns[1].gameObject;
        ui.SecondUnitCollider = squad.btns[1].gameObject.AddComponent<BoxCollider>();
        GameResultUI result = Child(ui.transform, "ResultUI", typeof(GameResultUI)).GetComponent<GameResultUI>();
        ui.ResultUI = result;
        result.CardItems_Quest = new GameObject[6];
        result.dictionaryCardItems = new DictionaryCardItem[6];
        for (int i = 0; i < result.dictionaryCardItems.Length; i++)
        {
            result.CardItems_Quest[i] = Child(result.transform, "Box" + i);
            result.dictionaryCardItems[i] = DictionaryCard(result.CardItems_Quest[i].transform, "Card");
        }
        for (int i = 0; i < result.UserObj.Length; i++)
        {
            result.UserObj[i] = Child(result.transform, "User" + i);
            result.UserNameLabel[i] = Child(result.UserObj[i].transform, "Name", typeof(UILabel)).GetComponent<UILabel>();
            result.UserScoreLabel[i] = Child(result.UserObj[i].transform, "Score", typeof(UILabel)).GetComponent<UILabel>();
        }
        result.dictionaryCardItem = DictionaryCard(result.transform, "ChallengeCard");
        result.dictionaryCardItem_F = DictionaryCard(result.transform, "SelectedCard");
        result.Card4Piece = DictionaryCard(result.transform, "PieceCard");
        result.TreasureBoxs_Quest = Child(result.transform, "TreasureBoxs", typeof(Animation));
        result.TreasureBoxSelected_Quest = Child(result.transform, "TreasureBoxSelected", typeof(Animation));
        result.CardItemSelected_Quest = Child(result.transform, "CardItemSelected", typeof(Animation));
        result.CardPieceAnim = Child(result.transform, "CardPieceAnim", typeof(Animation));

        // The clear banner before the result: its animated parts start hidden.
        GameClearUI clear = Child(ui.transform, "ClearUI", typeof(GameClearUI)).GetComponent<GameClearUI>();
        ui.ClearUI = clear;
        clear.VictoryEffect = Child(clear.transform, "VictoryEffect", typeof(Animation));
        clear.DetailObj = Child(clear.transform, "Detail", typeof(Animation));
        clear.GradeObj = Child(clear.transform, "Grade", typeof(Animation));
        foreach (GameObject part in new[] { clear.VictoryEffect, clear.DetailObj, clear.GradeObj })
            part.SetActive(false);
    }

    // A card-book entry with its card view (the shared card item prefab).
    static DictionaryCardItem DictionaryCard(Transform parent, string name)
    {
        DictionaryCardItem item = Child(parent, name, typeof(DictionaryCardItem)).GetComponent<DictionaryCardItem>();
        item.CardItem = CardView(item.transform);
        return item;
    }
}
