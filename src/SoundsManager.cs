/*
 * Holds the game's audio sources behind a static self reference set in Awake, which is how other
 * scripts reach it as SoundsManager.self. Every play method returns at once when
 * A_GameMessage.Voice is false. Most also return when their source is already playing, so repeated
 * calls do not restart a loop; coin, daji and paodan restart on every call. Stop methods ignore
 * Voice and stop a source only if it is playing.
 */
using UnityEngine;

public class SoundsManager : MonoBehaviour {

	public static SoundsManager self;
	public AudioSource main;
	public AudioSource select_moto;
	public AudioSource game;
	public AudioSource coin;
	public AudioSource Acc;
	public AudioSource Ready_321;
	public AudioSource Run;
	public AudioSource Destory_music;
	public AudioSource police;
	public AudioSource daji;
	public AudioSource paodan;
	
	void Awake()
	{
		// Each new instance replaces self, so other scripts reach the one that woke last.
		self=this;
	}
	
	public void All_Stop()
	{
	}
	public void playMainSounds()
	{
		if(A_GameMessage.Voice==false)return;
		
		if(main.isPlaying)
		{
			return;
		}
		main.Play();
	}
	
	public void stopMainSounds()
	{
		if(main.isPlaying)
		{
			main.Stop();
		}
	}
	public void playSelectSounds()
	{
		
		if(A_GameMessage.Voice==false)return;
		
		if(select_moto.isPlaying)
		{
			return;
		}
		select_moto.Play();
	}
	
	public void stopSelect()
	{
		if(select_moto.isPlaying)
		{
			select_moto.Stop();
		}
	}
	
	public void playGameSounds()
	{
		if(A_GameMessage.Voice==false)return;
		
		if(game.isPlaying)
		{
			return;
		}
		game.Play();
	}
	
	public void stopGame()
	{
		if(game.isPlaying)
		{
			game.Stop();
		}
	}
	
	public void playCoinSounds()
	{
		if(A_GameMessage.Voice==false)return;
		
		// There is no isPlaying check, so rapid coin pickups cut off and restart the same clip.
		coin.Play();
	}
	
	public void playAccSounds()
	{
		if(A_GameMessage.Voice==false)return;
		
		if(Acc.isPlaying)
		{
			return;
		}
		// Volume is set to 0.5 before each play, overriding any value set on the source.
		this.Acc.volume=0.5f;
		Acc.Play();
	}
	
	public void stopAcc()
	{
		if(Acc.isPlaying)
		{
			Acc.Stop();
		}
	}
	
	public void playReady_321()
	{
		if(A_GameMessage.Voice==false)return;
		if(Ready_321.isPlaying)
		{
			return;
		}
		Ready_321.Play();
	}
	
	public void stopReady_321()
	{
		if(Ready_321.isPlaying)
		{
			Ready_321.Stop();
		}
	}
	
	public void playRun_Sound()
	{
		if(A_GameMessage.Voice==false)return;
		
		if(Run.isPlaying)
		{
			return;
		}
		Run.volume=0.5f;
		Run.Play();
	}
	
	public void stopRun_Sound()
	{
		if(Run.isPlaying)
		{
			Run.Stop();
		}
	}
	
	public void playDestory_sound()
	{
		if(A_GameMessage.Voice==false)return;
		
		if(Destory_music.isPlaying)
		{
			return;
		}
		Destory_music.Play();
	}
	
	public void stopDestory()
	{
		if(Destory_music.isPlaying)
		{
			Destory_music.Stop();
		}
	}
	
	public void playPolice()
	{
		if(A_GameMessage.Voice==false)return;
		if(police.isPlaying)
		{
			return;
		}
		police.Play();
	}
	
	public void stopPolice()
	{
		if(police.isPlaying)
		{
			police.Stop();
		}
	}
	
	public void playDaji()
	{
		if(A_GameMessage.Voice==false)return;
		daji.Play();
	}
	
	public void stopDaji()
	{
		if(daji.isPlaying)
		{
			daji.Stop();
		}
	}
	
	public void playPaodan()
	{
		if(A_GameMessage.Voice==false)return;
		paodan.Play();
	}
	
	public void stopPaodan()
	{
		if(paodan.isPlaying)
		{
			paodan.Stop();
		}
	}
}
