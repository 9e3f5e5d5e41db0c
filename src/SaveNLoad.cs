/*
 * Stores the music and sound-effect volumes of the Music singleton in PlayerPrefs. If a key was
 * never saved, loading keeps the current volume.
 */
using UnityEngine;

public class SaveNLoad {
	
	public static void SaveSettings()
	{
        PlayerPrefs.SetFloat("mVolume", Music.instance.music.volume);
        PlayerPrefs.SetFloat("aVolume", Music.instance.sfxVolume);
    }
	
	public static void LoadSettings()
	{
        Music.instance.music.volume = PlayerPrefs.GetFloat("mVolume", Music.instance.music.volume);
        Music.instance.sfxVolume = PlayerPrefs.GetFloat("aVolume", Music.instance.sfxVolume);
	}
}
