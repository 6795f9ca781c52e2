/*
 * Plays background music and sound effects through AudioSource components added to one GameObject
 * at construction: a looping music source, one looping effect source and a pool of effect sources.
 * Clips are fetched by file name through the inherited Get. The stored music name decides whether
 * pause and stop do anything.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Panel {
public class SoundService : ResourceService<AudioClip>, ISoundService
{
	private string currentBGM;
	private AudioSource bgmPlayer; 
	private AudioSource loopSEPlayer;
	/// <summary>
	/// Effect calls take the first idle source in list order; if every source is busy, the sound is
	/// dropped.
	/// </summary>
	private List<AudioSource> sePlayer = new List<AudioSource>();

	public SoundService()
	{
		// Only the GameObject constructor builds the audio sources, so this one refuses to create
		// an instance.
		throw new SoundException();
	}

	public SoundService(GameObject go)
	{
		bgmPlayer = CreateAudioSource(go);
		loopSEPlayer = CreateAudioSource(go);
		loopSEPlayer.volume = 0.4f;
		
		// 同時に発声できるSEとして8個を用意
		for(int i =0; i< AppSetting.SEPoolNum; i++)
		{
			sePlayer.Add(CreateAudioSource(go));
		}
	}
	
	#region Private
	
	private AudioSource CreateAudioSource(GameObject go)
	{
		AudioSource audioSource = go.AddComponent<AudioSource>();
		
		// Sources stay silent until a Play call.
		audioSource.playOnAwake = false;
		audioSource.loop = false;
		return audioSource;
	}
	
	private void PlaySELoop(string fileName)
	{
		for(int i=0; i< sePlayer.Count; i++)
		{
			// 再生していないプレイヤーから再生
			if(sePlayer[i].isPlaying == false)
			{
				sePlayer[i].clip = Get(fileName);
				sePlayer[i].loop = true;
				sePlayer[i].volume = 5f;
				sePlayer[i].Play();
				break;
			}
		}	
	}
	
	#endregion

	protected override string Directory
	{
		get { return AppSetting.SoundPath; }
	}
	
	#region Public Play
	
	public void PlayBGM(string fileName)
	{
		currentBGM = fileName;
		
		bgmPlayer.loop = true;
		bgmPlayer.clip = Get(fileName);
		bgmPlayer.Play();
	}
	
	public void PauseBGM(bool isPause)
	{
		// A paused source reports not playing, so the current BGM name tells whether there is music.
		if(currentBGM == null)
		{
			return;
		}
		
		if(isPause)
		{
			bgmPlayer.Pause();
		}
		else
		{
			bgmPlayer.UnPause();
		}
	}
	
	public void StopBGM()
	{
		if(currentBGM == null)
		{
			return;
		}
		// currentBGM is cleared when music was playing or paused.
		currentBGM = null;
		bgmPlayer.Stop();
	}
	
	public string GetCurrenBGM()
	{
		return currentBGM;
	}
	
	public bool IsPlayingBGM()
	{
		// Returns false while the music is paused.
		return bgmPlayer.isPlaying;
	}
	
	public void PlaySE(string fileName, float volume = 1.0f)
	{
		for(int i=0; i< sePlayer.Count; i++)
		{
			// 再生していないプレイヤーから再生
			if(sePlayer[i].isPlaying == false)
			{
				// PlayOneShot leaves the source's clip unset, so StopSE, which matches on clip,
				// cannot stop these sounds.
				sePlayer[i].PlayOneShot(Get(fileName), volume);
				break;
			}
		}
	}

	public void PlayLoopSE(string fileName)
	{
		// A request while the loop source is playing is ignored; call StopLoopSE first to switch
		// clips.
		if(loopSEPlayer.isPlaying == false)
		{
			loopSEPlayer.loop = true;
			loopSEPlayer.clip = Get(fileName);
			loopSEPlayer.Play();
		}
	}

	public void StopLoopSE()
	{
		loopSEPlayer.clip = null;
		loopSEPlayer.Stop();
	}
	
	public void StopSE(string fileName)
	{
		AudioClip clip = Get(fileName);
		
		for(int i=0; i< sePlayer.Count; i++)
		{
			// Only the first source holding the clip is stopped, then reset to one-shot defaults.
			if(sePlayer[i].clip == clip)
			{
				sePlayer[i].Stop();
				sePlayer[i].clip = null;
				sePlayer[i].loop = false;
				sePlayer[i].volume = 1.0f;
				break;
			}	
		}
	}
	
	#endregion
}
}
