/*
 * Stores audio clips: main theme, background tracks, victory and defeat music.
 */
using UnityEngine;


[System.Serializable]
public class BGM_Holder : MonoBehaviour
{
	public AudioClip	mainTheme;
	public AudioClip	[] BGM;
	public AudioClip	victoryMusic;
	public AudioClip	defeatMusic;
}
