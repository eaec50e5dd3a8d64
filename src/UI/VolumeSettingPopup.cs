// The game's sound settings popup: sound on/off and the music, effect and voice volumes (kept in
// PlayerPrefs and applied to the AudioManager), the touch sensitivity and vibration (kept in PlayerPrefs,
// read by PlayerController and LAUtils), with the flag of the current language.
using UnityEngine;

public class VolumeSettingPopup : MonoBehaviour
{
	public GameObject PopupObj;
	public UIToggle AllVolumeToggle;
	public UISlider BGMSlider;
	public UISlider EffectSlider;
	public UISlider VoiceSlider;
	public UISlider SensitiveSlider;
	public UIToggle VibrateToggle;
	public UISprite FlagSprite;

	public bool IsShow { get; private set; }

	public void ShowPopup()
	{
		AllVolumeToggle.value = PlayerPrefs.GetInt(GameOptionKey.AllVolume, 1) == 1;
		BGMSlider.value = PlayerPrefs.GetFloat(GameOptionKey.BGMVolume, 0.5f);
		// The defaults are MainMenuPanelManager's, so opening and closing the popup keeps the volumes.
		EffectSlider.value = PlayerPrefs.GetFloat(GameOptionKey.EffectVolume, 0.4f);
		VoiceSlider.value = PlayerPrefs.GetFloat(GameOptionKey.VoiceVolume, 0.4f);
		SensitiveSlider.value = PlayerPrefs.GetFloat(GameOptionKey.Sensitive, 0f);
		VibrateToggle.value = PlayerPrefs.GetInt(GameOptionKey.Vibrate, 1) == 1;
		UpdateFlag();
		IsShow = true;
		PopupObj.SetActive(true);
	}

	// Closing keeps and applies the settings.
	public void HidePopup()
	{
		bool on = AllVolumeToggle.value;
		PlayerPrefs.SetInt(GameOptionKey.AllVolume, on ? 1 : 0);
		PlayerPrefs.SetFloat(GameOptionKey.BGMVolume, BGMSlider.value);
		PlayerPrefs.SetFloat(GameOptionKey.EffectVolume, EffectSlider.value);
		PlayerPrefs.SetFloat(GameOptionKey.VoiceVolume, VoiceSlider.value);
		PlayerPrefs.SetFloat(GameOptionKey.Sensitive, SensitiveSlider.value);
		PlayerPrefs.SetInt(GameOptionKey.Vibrate, VibrateToggle.value ? 1 : 0);
		PlayerPrefs.Save();

		AudioManager.Instance.BackGroundMusicVolume = on ? BGMSlider.value : 0f;
		AudioManager.Instance.SoundEffectVolume = on ? EffectSlider.value : 0f;
		AudioManager.Instance.CharacterVoiceVolume = on ? VoiceSlider.value : 0f;

		IsShow = false;
		PopupObj.SetActive(false);
	}

	public void UpdateFlag()
	{
		FlagSprite.spriteName = "flag_" + LanguageData.Language;
	}
}
