/*
 * The splash loads the given preferences into root, logs the game_started screen, then opens the
 * main menu with looping intro music within the 181 frames juego.iniciar runs.
 */
using UnityEngine;
using Xunit;

public class inicio {

	[Fact]
	public void splash_carga_el_progreso_registra_la_pantalla_y_abre_el_menu(){
		juego.iniciar(("nivel", 3), ("star_0", 2), ("full_game", 0));
		Assert.Equal(3, root.nivel);
		Assert.Equal(2, root.estrellas[0]);
		Assert.True(juego.dijo("analytics: screen game_started"));
		Assert.Equal("main_menu", Engine.scene);
		Assert.True(juego.dijo("sound: music_intro at volume 1.00 (loop)"));
	}
}
