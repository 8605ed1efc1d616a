using UnityEngine;

/// <summary>
/// All clips play through the required AudioSource with PlayOneShot, so overlapping sounds do not
/// cut each other off.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class MySoundManager : MonoBehaviour{
	
	/** Elementos sounds */
	public AudioClip SoundClick;
	public AudioClip SoundStartClick;
	public AudioClip SoundDailyFreeCoin;
	public AudioClip SoundEndLevel;
	public AudioClip SoundCoinDrop;
	public AudioClip SoundEndStage;
	public AudioClip SoundEndCategory;
	public AudioClip SoundEndGame;
	public AudioClip SoundTurnOn;
	
	/** Metodo que toca o som de interruptor ligado (toc)*/
	public void PlaySoundTurnOn(){
		GetComponent<AudioSource>().PlayOneShot(SoundTurnOn);
	}
	
	/** Metodo que toca o som de click de botao generico */
	public void PlaySoundClick(){
		GetComponent<AudioSource>().PlayOneShot(SoundClick);
	}

	/** Metodo que toca o som de inicio de single player */
	public void PlaySoundStartClick(){
		GetComponent<AudioSource>().PlayOneShot(SoundStartClick);
	}
	
	/** Metodo que toca o som de dialog box de recompensa diaria de moedas */
	public void PlaySoundDailyFreeCoin(){
		GetComponent<AudioSource>().PlayOneShot(SoundDailyFreeCoin);
	}
	
	/** Metodo que toca o som de dialog box de final de level */
	public void PlaySoundEndLevel(){
		GetComponent<AudioSource>().PlayOneShot(SoundEndLevel);
	}
	
	/** Metodo que toca o som de dialog box de moedas caindo (Loja, compra de moedas) */
	public void PlaySoundCoinDrop(){
		GetComponent<AudioSource>().PlayOneShot(SoundCoinDrop);
	}
	
	/** Metodo que toca o som de dialog box de final de stage */
	public void PlaySoundEndStage(){
		GetComponent<AudioSource>().PlayOneShot(SoundEndStage);
	}
	
	/** Metodo que toca o som de dialog box de final da categoria */
	public void PlaySoundEndCategory(){
		GetComponent<AudioSource>().PlayOneShot(SoundEndCategory);
	}
	
	/** Metodo que toca o som de dialog box de final de game */
	public void PlaySoundEndGame(){
		GetComponent<AudioSource>().PlayOneShot(SoundEndGame);
	}
}
