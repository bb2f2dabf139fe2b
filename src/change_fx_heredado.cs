/*
 * Reuses the volume slider but reads and writes the effects volume instead of the music volume.
 */
using UnityEngine;

public class change_fx_heredado : change_music_volume {
	
	//-----------Heredado
		
	public override void set_volumen()
	{
		music_manager.set_fx_volume(volumen);
	}
	
	public override void get_volumen()
	{
		volumen=music_manager.get_fx_volume();
	}
}
