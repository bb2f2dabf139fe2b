/*
 * Holds audio clips for effects, music and per-character sound sets, exposed through a static
 * instance. Awake keeps the first instance alive across scene loads and destroys any later copy,
 * so Instance refers to a single set of clips.
 */
using UnityEngine;

public class music_repository : MonoBehaviour {

	public static music_repository music_box=null;
	public static music_repository Instance
	{
		get{ return music_box;}
	}
	
	public AudioClip fx_crate;
	public AudioClip fx_disparo;
	public AudioClip fx_dagger;
	public AudioClip fx_door;
	public AudioClip fx_estrella;
	public AudioClip fx_expl;
	public AudioClip fx_mecha;
	public AudioClip fx_arrastra;
	public AudioClip fx_romper;
	public AudioClip fx_victoria;
	public AudioClip fx_warp;
	
	public AudioClip music_intro;
	public AudioClip music_festeja;
	
	public AudioClip music1;
	public AudioClip music2;
	public AudioClip music3;
	public AudioClip music4;
	
	public AudioClip[] mono_select;
	public AudioClip[] mono_att;
	public AudioClip[] mono_die;
	public AudioClip[] mono_walk;
	public AudioClip[] mono_action;
	
	public AudioClip[] ninja_select;
	public AudioClip[] ninja_att;
	public AudioClip[] ninja_die;
	public AudioClip[] ninja_walk;
	public AudioClip[] ninja_action;
	
	public AudioClip[] sniper_select;
	public AudioClip[] sniper_att;
	public AudioClip[] sniper_die;
	public AudioClip[] sniper_walk;
	public AudioClip[] sniper_action;
	
	public AudioClip[] ene_die;
	public AudioClip[] ene_att;

	void Awake(){
			// The return after Destroy stops a duplicate from overwriting music_box, since Destroy
			// only takes effect later in the frame.
			if(music_box !=null && music_box !=this)
			{
				GameObject.Destroy(gameObject);
				return;
			}
		music_box=this;
		GameObject.DontDestroyOnLoad(gameObject);
	}
}
