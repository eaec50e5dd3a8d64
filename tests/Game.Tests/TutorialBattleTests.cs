using UnityEngine;
using Xunit;

// From the start program: a new account's scripted tutorial battle, played with the finger (Input's touches,
// as the start program's "drag" gives them) and the tutorial's own presses, back to the home panel.
public class TutorialBattleTests
{
    // A finger down mid-screen, moved by (dx, dy) pixels over 10 frames, held 20 frames, lifted.
    static void Drag(float dx, float dy)
    {
        Vector2 from = new Vector2(Screen.width / 2f, Screen.height / 2f);
        for (int i = 0; i <= 30; i++)
        {
            Input.Touches.Clear();
            Input.Touches.Add(new Touch { position = from + new Vector2(dx, dy) * Mathf.Min(i, 10) / 10f });
            EngineHost.Step();
        }
        Input.Touches.Clear();
        EngineHost.Step();
    }

    static TutorialData Current { get { return Harness.Field<TutorialData>(TutorialUI.Instance, "current"); } }

    [Fact]
    public void NewAccountDragsThroughTheTutorialBattleBackToHome()
    {
        Harness.Boot();
        Harness.Server.Accounts.Clear();
        Harness.LoginToMainMenu(0);
        Assert.True(Harness.Run(() => Harness.Find<TitlePanel>() != null && MainMenuPanelManager.Instance.CurrentPanel == PanelNames.PANEL_TITLE, 600));
        Harness.Find<TitlePanel>().OnClicked();
        Assert.True(Harness.Run(() => Harness.Find<InputUI>() != null, 600));
        EngineHost.RunFrames(30);
        Harness.Find<InputUI>().GetComponentInChildren<UIInput>().value = "Ace";
        Harness.Find<InputUI>().OnClickOkNickBtn();
        Assert.True(Harness.Run(() => TutorialUI.TutorialStep == 1, 600));
        Harness.Find<InputUI>().OnClickBlueElementl();

        // The drag step: the craft follows the finger (screen down is +z), down, up, down, up.
        string drag = LanguageData.UIString(LanguageKey.Tutorial_New_12);
        Assert.True(Harness.Run(() => EngineHost.CurrentScene == "Game" && TutorialUI.Instance.TopTextLabel.text == drag, 6000));
        float z = Player.Instance.Position.z;
        Drag(0, -100);
        Assert.True(Player.Instance.Position.z > z + 0.5f);
        Drag(0, 100); Drag(0, -100); Drag(0, 100);
        Assert.NotEqual(TutorialType.DoAction, Current?.type);

        // Bomb, helper, second unit and skill prompts are pressed; the last text is tapped; the battle goes home.
        int presses = 0;
        Assert.True(Harness.Run(() =>
        {
            if (Current != null && Current.type == TutorialType.ClickBtn) { presses++; TutorialUI.Instance.OnClick(); }
            else if (Current != null && Current.text == LanguageData.UIString(LanguageKey.Tutorial_New_13)) TutorialUI.Instance.OnClickedScreen();
            return EngineHost.CurrentScene == "MainMenu";
        }, 30 * 150));
        Assert.Equal(4, presses);
        Assert.Equal(3, TutorialUI.TutorialStep);
        Assert.True(Harness.Run(() => MainMenuPanelManager.Instance != null && MainMenuPanelManager.Instance.CurrentPanel == PanelNames.PANEL_MAIN, 600));
    }
}
