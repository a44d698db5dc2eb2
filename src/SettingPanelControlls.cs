using UnityEngine;

/// <summary>
/// The settings panel (bundle asset Setting, opened by the Main city's btnSetting): its toggle
/// switches the music and the sound on or off (UIClass.MusicSwitch).
/// </summary>
public class SettingPanelControlls : MonoBehaviour
{
	public UIToggle MusicToggle;

	void Start()
	{
		MusicToggle.value = UIClass.MusicActive == 1;
		EventDelegate.Add(MusicToggle.onChange, SwitchMusic);
	}

	void SwitchMusic()
	{
		UIClass.MusicSwitch(MusicToggle.value);
	}
}
