using UnityEngine;

[System.Serializable]
public class AnnouncerAudioHandler : MonoBehaviour
{
	public AudioClip missionRecordSound;
	public AudioClip missionSuccessSound;
	public AudioClip missionFailSound;
	
	/// <summary>
	/// Plays the clip once through the AudioSource on this object.
	/// </summary>
	public void playSound(AudioClip clip)
	{
		AudioSource source = (AudioSource) GetComponent(typeof(AudioSource));
		source.PlayOneShot(clip);
	}
}
