/*
 * Tests level play on maps built with juego.mapa: mission text and music, the HUD buttons, path
 * finding, walkability rules, the camera, stars and guards. Most checks read the game_manager_bh
 * found by the manager tag and its node grid, indexed [column, row].
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static juego;

public class partida {

	[Fact]
	public void nivel_con_mision_de_matar_texto_y_musica_del_mundo(){
		juego.iniciar();
		juego.mapa("16,14,1", (4, 1, 1, 32), (6, 5, 1, 31), (7, 5, 1, 8));
		Assert.Equal(224, juego.con_tag("nodo_caminata").Length);
		Assert.Single(juego.con_tag("Player"));
		Assert.Single(juego.con_tag("enemigo"));
		Assert.Equal("mision_matar_enemigos", juego.uno<SpriteRenderer>("texto_mision").sprite.name);
		Assert.True(juego.dijo("sound: music1 at volume 1.00 (loop)"));
		Assert.False(manager().get_pause_opt());
	}

	[Fact]
	public void hud_un_boton_por_personaje_seleccion_atenuado_y_balas(){
		juego.iniciar();
		juego.mapa("16,14", (4, 1, 1, 32), (4, 1, 3, 31), (4, 3, 3, 30), (5, 3, 4, 74));
		Assert.Equal("hud_mono", juego.uno<SpriteRenderer>("btn_player1").sprite.name);
		Assert.Equal("hud_ninja", juego.uno<SpriteRenderer>("btn_player2").sprite.name);
		// Clicking btn_player3 with one frame selects the sniper: its button gets the selected
		// mark, and the HUD background, help sheet and bullet counter all switch to it.
		juego.click_en("btn_player3", 1);
		Assert.Equal(juego.personaje(3).gameObject, manager().get_player());
		Assert.True(juego.uno<Transform>("btn_player3").Find("selected").GetComponent<SpriteRenderer>().enabled);
		Assert.False(juego.uno<Transform>("btn_player1").Find("selected").GetComponent<SpriteRenderer>().enabled);
		Assert.Equal("hud_fondo_2", juego.uno<SpriteRenderer>("hud(Clone)").sprite.name);
		Assert.Equal("help_sniper_0", juego.uno<SpriteRenderer>("help_0").sprite.name);
		Assert.Equal("balas_1", juego.uno<SpriteRenderer>("contador_balas").sprite.name);
		//mientras algo se mueve los botones se atenuan
		juego.casilla(5, 3, 5);
		Assert.Equal(0.5f, juego.uno<SpriteRenderer>("btn_player1").color.a);
		juego.orden("frames 60");
		Assert.Equal(1f, juego.uno<SpriteRenderer>("btn_player1").color.a);
	}

	[Fact]
	public void caminata_rodea_paredes_va_al_vecino_de_un_destino_bloqueado_y_selecciona_con_click(){
		juego.iniciar();
		// Walls at (2,1) and (5,1) make the walk to (3,1) detour over four footprints, and a click
		// on the wall cell (5,1) sends the mono to its neighbour (4,1).
		juego.mapa("16,14", (4, 1, 1, 32), (4, 1, 3, 31), (3, 2, 1, 0), (3, 5, 1, 0));
		juego.casilla(3, 1);
		Assert.Equal(4, Engine.SceneObjects.Count(g => g.name == "pisada(Clone)"));
		Assert.NotNull(GameObject.Find("eff_flecha_camina(Clone)"));
		juego.orden("frames 100");
		en(juego.personaje(1), 3, 1);
		juego.casilla(5, 1, 60);
		en(juego.personaje(1), 4, 1);
		juego.casilla(1, 3, 1);
		Assert.Equal(juego.personaje(2).gameObject, manager().get_player());
	}

	[Fact]
	public void caminable_segun_rendijas_escucha_y_guardias(){
		juego.iniciar();
		juego.mapa("16,14", (4, 1, 1, 32), (4, 1, 3, 31), (5, 4, 1, 171), (6, 8, 2, 31), (7, 8, 2, 10));
		game_manager_bh _m = manager();
		GameObject _mono = juego.personaje(1).gameObject, _ninja = juego.personaje(2).gameObject;
		// The crack at (4,1) is not walkable for the ninja; for the mono, both the guard's cell
		// (8,2) and its hearing cell (7,2) at difficulty 1 are blocked.
		Assert.False(_m.get_nodo_es_caminable(_ninja, _m.nodos_mapa[4, 1], "player"));
		//la escucha del guardia en dificultad 1, y su casilla
		Assert.False(_m.get_nodo_es_caminable(_mono, _m.nodos_mapa[7, 2], "player"));
		Assert.False(_m.get_nodo_es_caminable(_mono, _m.nodos_mapa[8, 2], "player"));
	}

	[Fact]
	public void camara_arrastre_con_inercia_dentro_de_los_limites_y_seguimiento(){
		juego.iniciar();
		juego.mapa("16,14", (4, 1, 1, 32));
		Transform _cam = Camera.main.transform;
		// Camera x starts at its limit 8.19; a short drag left moves it right and it keeps
		// drifting after release, while a long drag to the right ends back at 8.19.
		Assert.Equal(8.19f, _cam.position.x, 2);
		juego.orden("down 8 -3", "move 7.6 -3", "up 7.6 -3");
		float _suelta = _cam.position.x;
		juego.orden("frames 5");
		Assert.True(_cam.position.x > _suelta);
		juego.orden("frames 200", "down 8 -3", "move 30 -3", "up 30 -3", "frames 100");
		Assert.Equal(8.19f, _cam.position.x, 2);
		//el boton de camara pasa a seguir al personaje
		Assert.Equal("cam_on", juego.uno<SpriteRenderer>("btn_camara").sprite.name);
		// The camera button turns free movement off, so a long walk to (11,1) pulls the camera
		// past x 12.
		juego.click_en("btn_camara");
		Assert.False(_cam.GetComponent<camara_free_movement>().get_free_movement());
		juego.casilla(11, 1, 250);
		Assert.True(_cam.position.x > 12);
	}

	[Fact]
	public void estrella_se_junta_al_pisarla(){
		juego.iniciar();
		juego.mapa("16,14", (4, 1, 1, 32), (4, 2, 1, 33));
		juego.casilla(2, 1, 25);
		Assert.Equal("estrellas_1", juego.uno<SpriteRenderer>("contador_estrellas").sprite.name);
		Assert.True(juego.dijo("sound: fx_estrella"));
		Assert.Null(nodo(2, 1).get_estrella_objetivo());
	}

	[Fact]
	public void guardia_pinta_sus_sentidos_y_dispara_al_que_entra(){
		juego.iniciar();
		// At difficulty 2 the guard paints vision and hearing areas on nodes; the ninja crosses
		// the hearing cell (3,3) unharmed, while the mono walking to (5,1) is shot and loses.
		root.difficulty = 2;
		juego.mapa("16,14", (4, 1, 1, 32), (4, 1, 3, 31), (6, 4, 3, 31), (7, 4, 3, 9));
		Assert.Equal("area_vision", nodo(4, 1).GetComponent<SpriteRenderer>().sprite.name);
		Assert.Equal("area_escucha", nodo(3, 3).GetComponent<SpriteRenderer>().sprite.name);
		//el ninja no es oido
		juego.casilla(1, 3, 1);
		juego.casilla(3, 3, 60);
		en(juego.personaje(2), 3, 3);
		Assert.False(manager().get_juego_perdido());
		juego.casilla(1, 1, 1);
		juego.casilla(5, 1, 100);
		Assert.True(manager().get_juego_perdido());
		Assert.NotNull(GameObject.Find("cartel_lose(Clone)"));
		Assert.True(juego.dijo("sound: mono_die"));
	}

	[Fact]
	public void guardia_en_la_dificultad_maxima_no_muestra_sus_sentidos(){
		juego.iniciar();
		root.difficulty = 3;
		juego.mapa("16,14", (4, 1, 1, 32), (6, 4, 3, 31), (7, 4, 3, 9));
		// At difficulty 3 no walk node's sprite is enabled, so the guard's senses stay hidden.
		Assert.DoesNotContain(juego.con_tag("nodo_caminata"), n => n.GetComponent<SpriteRenderer>().enabled);
	}
}
