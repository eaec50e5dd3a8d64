using System.IO;
using UnityEngine;
using Xunit;

// The options screens (language, sound) reached from the Etc tab, and the Steam start's licence check.
public class OptionsTests
{
    static WorldPanel OpenWorldPanel()
    {
        Harness.LoginToMainMenu();
        Harness.Run(() => !MainMenuPanelManager.Instance.IsLock);
        MainMenuPanelManager.Instance.OnClickEtcTab();
        Assert.True(Harness.Run(() => Harness.Find<WorldPanel>() != null && !MainMenuPanelManager.Instance.IsLock));
        return Harness.Find<WorldPanel>();
    }

    // The picked language reloads the strings, refreshes the live labels and is kept in PlayerPrefs.
    [Fact]
    public void LanguageConfirmReloadsTheLabelsAndKeepsTheChoice()
    {
        WorldPanel world = OpenWorldPanel();
        world.OnClickLanguageBtn();
        LanguageSelectPopup popup = world.languageSelectPopup;
        Assert.True(Harness.Run(() => popup.AnimObj.activeSelf));
        Assert.Equal("言語設定", popup.TitleLabel.text);
        try
        {
            popup.OnClickedENBtn();
            popup.OnClickedConfirmBtn();
            Assert.Equal((int)Language.English, PlayerPrefs.GetInt(GameOptionKey.Language, -1));
            Assert.Equal("GameOption Language Title", popup.TitleLabel.text);
            Assert.Equal("Common Confirm Btn", popup.ConfirmBtnLabel.text);
            Assert.Equal("flag_" + Language.English, world.volumeSettingPopup.FlagSprite.spriteName);
            Assert.True(Harness.Run(() => !popup.AnimObj.activeSelf));
        }
        finally { LanguageData.ChangeLanguage(Language.Japanese); }
    }

    // The language popup opened again while it is still closing stays open.
    [Fact]
    public void LanguagePopupReopenedWhileClosingStaysOpen()
    {
        WorldPanel world = OpenWorldPanel();
        world.OnClickLanguageBtn();
        LanguageSelectPopup popup = world.languageSelectPopup;
        Assert.True(Harness.Run(() => popup.AnimObj.activeSelf));
        EngineHost.RunFrames(30);
        popup.OnClickedCancelBtn();
        world.OnClickLanguageBtn();
        EngineHost.RunFrames(60);
        Assert.True(popup.IsShow);
        Assert.True(popup.AnimObj.activeSelf);
    }

    // The world panel opens the Etc panel; it keeps at most one button group open, its help button shows the help
    // page and its game-option button opens the sound settings.
    [Fact]
    public void EtcPanelOpensOneGroupAtATimeTheHelpAndTheSoundSettings()
    {
        OpenWorldPanel().OnClickEtcBtn();
        Assert.True(Harness.Run(() => Harness.Find<EtcPanel>() != null && !MainMenuPanelManager.Instance.IsLock));
        EtcPanel etc = Harness.Find<EtcPanel>();
        Assert.Equal(NetworkManager.Instance.serverIndex.ToString(), etc.labelServerIndex.text);
        etc.OnClickedOptionBtn();
        etc.OnClickedSupportBtn();
        Assert.True(etc.SupportChildBtns.activeSelf);
        Assert.False(etc.OptionChildBtns.activeSelf);
        Assert.Equal("ms_option_bt1", etc.SupportBtnSprite.spriteName);
        Assert.Equal("ms_training_bt1", etc.OptionBtnSprite.spriteName);
        etc.OnClickedHelpBtn();
        Assert.True(WebView.Instance.IsShown && WebView.Instance.Page == 2);
        etc.OnClickedGameOptionBtn();
        Assert.True(etc.volumeSettingPopup.PopupObj.activeSelf);
    }

    // The sound settings closed in the popup are applied at the next start from the same PlayerPrefs file.
    [Fact]
    public void VolumeSettingsSurviveARestart()
    {
        VolumeSettingPopup volume = OpenWorldPanel().volumeSettingPopup;
        volume.ShowPopup();
        volume.BGMSlider.value = 0.2f;
        volume.EffectSlider.value = 0.3f;
        volume.VoiceSlider.value = 0.7f;
        volume.HidePopup();

        // A restart: a fresh engine reading a copy of the saved PlayerPrefs file.
        string saved = Path.Combine(EngineHost.PersistentDataPath, "playerprefs.json");
        EngineHost.Reset();
        EngineHost.PersistentDataPath = Path.Combine(Path.GetTempPath(), "game-tests", System.Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(EngineHost.PersistentDataPath);
        File.Copy(saved, Path.Combine(EngineHost.PersistentDataPath, "playerprefs.json"));
        EngineHost.LoadScene("MainMenu");
        Assert.Equal(0.2f, AudioManager.Instance.BackGroundMusicVolume);
        Assert.Equal(0.3f, AudioManager.Instance.SoundEffectVolume);
        Assert.Equal(0.7f, AudioManager.Instance.CharacterVoiceVolume);
    }

    // The option popup saves sensitivity and vibration; opened and closed, it keeps the menu's volume defaults.
    [Fact]
    public void OptionPopupSavesSensitivityAndVibrationAndKeepsTheVolumes()
    {
        VolumeSettingPopup volume = OpenWorldPanel().volumeSettingPopup;
        volume.ShowPopup();
        volume.SensitiveSlider.value = 0.6f;
        volume.VibrateToggle.OnClick();
        volume.HidePopup();
        Assert.Equal(0.6f, PlayerPrefs.GetFloat(GameOptionKey.Sensitive, 0f));
        Assert.Equal(0, PlayerPrefs.GetInt(GameOptionKey.Vibrate, 1));
        Assert.Equal(0.4f, AudioManager.Instance.SoundEffectVolume);
        Assert.Equal(0.4f, AudioManager.Instance.CharacterVoiceVolume);
    }

    // With no Steam client the check shows its error popup, whose button quits the program.
    [Fact]
    public void SteamStartWithoutSteamEndsInQuit()
    {
        Harness.Boot();
        EngineHost.LoadScene("SteamLogin");
        EngineHost.RunFrames(3);
        Assert.False(EngineHost.QuitRequested);
        Assert.True(CommonPopup.Instance.Show && CommonPopup.Instance.confirmBtnObj.activeSelf);
        CommonPopup.Instance.ClickedConfirmBtn();
        Assert.True(EngineHost.QuitRequested);
    }
}
