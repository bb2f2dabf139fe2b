/*
 * Tests the main menu by clicking world points: Play and the world map, the options bars, credits,
 * more apps and quit, world travel, level nodes and the paid-world gate. The host turns each point
 * into screen pixels with the main camera at the moment of the click, so a coordinate only hits
 * its button once the camera is where the test expects; that is why most tests run 200 frames
 * after Play, letting the camera settle at y 5.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class menus {

	static float y_camara(){
		return Camera.main.transform.position.y;
	}

	[Fact]
	public void play_esconde_el_menu_muestra_los_mundos_y_la_camara_cae_rebotando(){
		juego.iniciar(("mundo", 2));
		juego.orden("click 0 20", "frames 12");
		Assert.Null(GameObject.Find("btn_play"));
		Assert.True(juego.uno<SpriteRenderer>("mundo_2").enabled);
		Assert.False(juego.uno<SpriteRenderer>("mundo_3").enabled);
		float _min = y_camara();
		bool _reboto = false;
		// Over 300 frames the camera must rise at least once above its lowest y so far, which is
		// the bounce, and then come to rest at y 5.
		for (int i = 0; i < 300; i++){
			juego.orden("frames 1");
			if(y_camara() > _min + 0.001f) _reboto = true;
			_min = Mathf.Min(_min, y_camara());
		}
		Assert.True(_reboto);
		Assert.Equal(5, y_camara(), 2);
		Assert.NotNull(GameObject.Find("btn_opt_chico"));
		Assert.NotNull(GameObject.Find("texto_help"));
		Assert.Equal(1, juego.uno<Transform>("nivel_1").position.y, 1);
		//en una visita posterior Play se aprieta solo
		Application.LoadLevel("main_menu");
		juego.orden("frames 15");
		Assert.Null(GameObject.Find("btn_play"));
	}

	[Fact]
	public void opciones_las_barras_cambian_los_volumenes_que_suenan(){
		juego.iniciar();
		// With the camera at y 5, (-8.39, 9.5) is the options button, and the panel opens at
		// (0,5,-20).
		juego.orden("click 0 20", "frames 200", "click -8.39 9.5", "frames 1");
		Assert.Equal(new Vector3(0, 5, -20), juego.uno<Transform>("options_main(Clone)").position);
		juego.orden("down -1 6", "move 0 6", "up 0 6");
		Assert.True(juego.dijo("sound: music_intro at volume 0.50 (loop)"));
		juego.orden("down -1 4.5", "move -3 4.5", "up -3 4.5");
		//en un nivel: la musica a media voz, los efectos en 0 y sin voces
		juego.mapa("16,14", (4, 1, 1, 32), (4, 2, 1, 33));
		juego.casilla(2, 1, 25);
		Assert.True(juego.dijo("sound: music1 at volume 0.50 (loop)"));
		Assert.True(juego.dijo("sound: fx_estrella at volume 0.00"));
		Assert.False(juego.dijo("mono_walk"));
		// Both volumes are set through static calls, so they are put back to 1 for the tests that
		// follow.
		music_manager.set_music_volume(1);
		music_manager.set_fx_volume(1);
	}

	[Fact]
	public void creditos_panel_escena_que_pasa_y_vuelta_al_menu(){
		juego.iniciar();
		juego.orden("click 0 18.5", "frames 1");
		Assert.NotNull(GameObject.Find("creditos_main(Clone)"));
		juego.orden("click 0 19", "frames 1");
		Assert.Equal("credits", Engine.scene);
		float _y = juego.uno<Transform>("creditos_texto").position.y;
		juego.orden("frames 10");
		Assert.True(juego.uno<Transform>("creditos_texto").position.y > _y);
		juego.orden("click 7 -4");
		Assert.Equal("main_menu", Engine.scene);
	}

	[Fact]
	public void mas_juegos_muestra_el_anuncio_y_salir_cierra(){
		juego.iniciar();
		// Quit at (0,17) sets Engine.quit, which also stops any later frames run by the host.
		juego.orden("click 3 18.5");
		Assert.True(juego.dijo("ad: more apps"));
		juego.orden("click 0 17");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void mundo_el_icono_camina_nodo_a_nodo_y_cambia_el_menu(){
		juego.iniciar(("mundo", 3));
		juego.orden("click 0 20", "frames 200", "click 3 8", "frames 10");
		Assert.Equal(3, root.mundo_actual);
		//pasa por el mundo 2 antes de llegar al 3
		bool _paso = false;
		// The icon has to stand exactly on world 2's node (0,5.5) in some frame before it reaches
		// (3,8).
		for (int i = 0; i < 100; i++){
			juego.orden("frames 1");
			if(juego.uno<Transform>("icono_player").position == new Vector3(0, 5.5f, 0)) _paso = true;
		}
		Assert.True(_paso);
		Assert.Equal(new Vector3(3, 8, 0), juego.uno<Transform>("icono_player").position);
		Assert.Equal("icono_mundo_2", juego.uno<SpriteRenderer>("icono_mundo").sprite.name);
		//y vuelve hacia atras
		juego.orden("click 0 5.5", "frames 100");
		Assert.Equal(new Vector3(0, 5.5f, 0), juego.uno<Transform>("icono_player").position);
		Assert.Equal(2, root.mundo_actual);
		//un mundo escondido no se puede elegir
		juego.orden("click 0 10.5", "frames 5");
		Assert.Equal(2, root.mundo_actual);
	}

	[Fact]
	public void niveles_estrellas_medalla_bloqueo_y_diamante(){
		juego.iniciar(("nivel", 3), ("star_0", 2), ("medal_0", 1));
		juego.orden("click 0 20", "frames 200");
		Assert.Equal("nivel_echo", juego.uno<SpriteRenderer>("nivel_1").sprite.name);
		Transform _nivel_1 = juego.uno<Transform>("nivel_1");
		Assert.Equal(2, Engine.SceneObjects.Count(g => g.name == "estrella" && g.transform.parent == _nivel_1));
		Assert.Equal("medalla_hard", _nivel_1.Find("medalla").GetComponent<SpriteRenderer>().sprite.name);
		Assert.Equal("nivel_siguiente", juego.uno<SpriteRenderer>("nivel_3").sprite.name);
		Assert.Equal(juego.uno<Transform>("nivel_3").position, juego.uno<Transform>("diamante").position);
		Assert.Equal("nivel_bloqueado", juego.uno<SpriteRenderer>("nivel_4").sprite.name);
		Assert.Equal("tres_jugadores", juego.uno<SpriteRenderer>("icono_player").sprite.name);
		// Level nodes sit 1.8 apart from x -6.3, so -0.9 is level 4, which is locked and leaves
		// the menu open, and -4.5 is level 2, which loads.
		juego.orden("click -0.9 1", "frames 2");
		Assert.Equal("main_menu", Engine.scene);
		juego.orden("click -4.5 1");
		Assert.Equal("juego", Engine.scene);
		Assert.Equal(2, root.nivel_actual);
	}

	[Fact]
	public void niveles_de_un_mundo_pasado_estan_hechos_y_sin_diamante(){
		juego.iniciar(("mundo", 2), ("nivel", 1));
		juego.orden("click 0 20", "frames 200");
		Assert.All(Enumerable.Range(1, 8), n => Assert.Equal("nivel_echo", juego.uno<SpriteRenderer>("nivel_" + n).sprite.name));
		// Once the reached world is past this one, all eight levels read as done and the diamond
		// is moved to x -30.
		Assert.Equal(-30, juego.uno<Transform>("diamante").position.x);
	}

	[Fact]
	public void un_mundo_pago_sin_la_version_completa_lleva_a_comprar(){
		juego.iniciar(("mundo", 2), ("mundo_actual", 2));
		juego.nivel(1);
		Assert.Equal("buy_game", Engine.scene);
		//comprado: el nivel se carga (los mundos pagos no vienen aqui)
		Soomla.Store.StoreInventory.GiveItem("full_game", 1);
		// After the purchase, (7,-4) leaves the buy scene and (-6.3,1) picks level 1 again; the
		// balance is taken back so later tests see 0.
		juego.orden("click 7 -4", "frames 200", "click -6.3 1");
		Soomla.Store.StoreInventory.GiveItem("full_game", -1);
		Assert.Equal("juego", Engine.scene);
	}
}
