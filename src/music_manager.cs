/*
 * Plays looping music on the AudioSource of music_repository.music_box and one-off effects at the
 * main camera's position, using two static volumes that start at 1. play_music picks a clip by
 * name, using music_intro for any other name, and returns without restarting when the source
 * already holds that clip. set_music_volume also changes that source's volume at once, while a new
 * effect volume only applies to sounds played afterwards.
 */
using UnityEngine;

//musica y sonidos del juego, con los clips de music_repository
public static class music_manager {

	private static float music_volume = 1;
	private static float fx_volume = 1;

	//la musica suena en loop en el objeto del repositorio
	public static void play_music(string _nombre){
		AudioClip _clip = music_repository.music_box.music_intro;
		switch (_nombre){
			case "musica1": _clip = music_repository.music_box.music1; break;
			case "musica2": _clip = music_repository.music_box.music2; break;
			case "musica3": _clip = music_repository.music_box.music3; break;
			case "musica4": _clip = music_repository.music_box.music4; break;
			case "musica_festeja": _clip = music_repository.music_box.music_festeja; break;
		}
		AudioSource _fuente = music_repository.music_box.GetComponent<AudioSource>();
		//si ya suena no se reinicia
		if(_fuente.clip == _clip){
			return;
		}
		_fuente.clip = _clip;
		_fuente.loop = true;
		_fuente.volume = music_volume;
		_fuente.Play();
	}

	public static void play_sound(AudioClip _clip){
		AudioSource.PlayClipAtPoint(_clip, Camera.main.transform.position, fx_volume);
	}

	public static float get_music_volume(){
		return music_volume;
	}

	public static void set_music_volume(float _volumen){
		music_volume = _volumen;
		music_repository.music_box.GetComponent<AudioSource>().volume = music_volume;
	}

	public static float get_fx_volume(){
		return fx_volume;
	}

	public static void set_fx_volume(float _volumen){
		fx_volume = _volumen;
	}

	public static bool get_fx_mute(){
		return fx_volume == 0;
	}
}
