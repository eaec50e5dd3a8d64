using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class TutorialBattleTests
{
    readonly ITestOutputHelper o;
    public TutorialBattleTests(ITestOutputHelper o) { this.o = o; }

    static void Drag(float dx, float dy)
    {
        Vector2 from = new Vector2(Screen.width / 2f, Screen.height / 2f);
        for (int i = 0; i <= 30; i++) { Input.Touches.Clear(); Input.Touches.Add(new Touch { position = from + new Vector2(dx, dy) * Mathf.Min(i, 10) / 10f }); EngineHost.Step(); }
        Input.Touches.Clear(); EngineHost.Step();
    }

    string State()
    {
        var t = TutorialUI.Instance;
        var cur = t == null ? null : Harness.Field<TutorialData>(t, "current");
        return $"scene={EngineHost.CurrentScene} step={TutorialUI.TutorialStep} now={TutorialUI.TutorialNow()} cur={(cur == null ? "-" : cur.type + ":" + cur.text)} player={(Player.Instance != null ? Player.Instance.Position.ToString() : "-")}";
    }

    [Fact]
    public void Scratch()
    {
        Harness.Boot();
        Harness.Server.Accounts.Clear();
        Harness.LoginToMainMenu(0);
        o.WriteLine(State());
        EngineHost.RunFrames(200);
        Harness.Find<TitlePanel>().OnClicked(); EngineHost.RunFrames(120); o.WriteLine(State());
        Harness.Find<InputUI>().GetComponentInChildren<UIInput>().value = "Ace";
        Harness.Find<InputUI>().OnClickOkNickBtn(); EngineHost.RunFrames(90); o.WriteLine(State());
        Harness.Find<InputUI>().OnClickBlueElementl(); 
        for (int k = 0; k < 10; k++) { EngineHost.RunFrames(60); o.WriteLine(State()); }
        foreach (var pl in PlayerPlanes.Instance.planes) if (pl != null && pl.launcher != null && pl.launcher.bulletIndexz != null) o.WriteLine(pl.name + " idx=" + string.Join(",", pl.launcher.bulletIndexz) + " type=" + pl.launcher.planeType);
        foreach (var d in new[] { (0, -100), (0, 100), (0, -100), (0, 100) }) { Drag(d.Item1, d.Item2); o.WriteLine(State()); }
        for (int k = 0; k < 150 && !(EngineHost.CurrentScene == "MainMenu"); k++)
        {
            EngineHost.RunFrames(30); o.WriteLine(State() + " boss=" + (GameUI.Instance != null && GameUI.Instance.TutorialNow()) + " hp=" + (Player.Instance != null ? PlayerPlanes.Instance.SelectedPlane().CurHP.ToString() : "-"));
            var cur = TutorialUI.Instance == null ? null : Harness.Field<TutorialData>(TutorialUI.Instance, "current");
            if (cur != null && cur.type == TutorialType.ClickBtn) TutorialUI.Instance.OnClick();
            else if (cur != null && cur.type == TutorialType.ShowText) TutorialUI.Instance.OnClickedScreen();
            else if (GameUI.Instance != null && GameUI.Instance.TutorialNow()) GameUI.Instance.OnClickBossTextFrame();
        }
        EngineHost.RunFrames(300); o.WriteLine(State() + " panel=" + (MainMenuPanelManager.Instance != null ? MainMenuPanelManager.Instance.CurrentPanel : "-"));
    }
}
