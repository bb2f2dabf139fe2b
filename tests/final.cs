/*
 * Tests how a level ends and the overlays shown inside one: winning, saving progress, the world's
 * last level, kill missions, losing with reset or exit, the options and help pauses, the ad after
 * a win, and fading footprints. Each test restarts from the splash with fresh preferences, so any
 * PlayerPrefs or root value asserted here comes only from that test's own steps or the tuples
 * passed to juego.iniciar.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static juego;

public class final {

	static float[] alfas_estrellas(){
		// Alpha of each star under the win sign, in scene order; a collected star shows 1 and a
		// missed one 0.5, as the first test sees with one star of three.
		Transform _cartel = juego.uno<Transform>("cartel_win(Clone)");
		return Engine.SceneObjects.Where(g => g.name == "estrella" && g.transform.parent == _cartel).Select(g => g.GetComponent<SpriteRenderer>().color.a).ToArray();
	}

	[Fact]
	public void victoria_guarda_el_progreso_festeja_y_pasa_al_siguiente_nivel(){
		juego.iniciar();
		// mapa plays level 1_4 with nivel_real 3, so the win writes star_3 and raises the reached
		// level to 5; clicking the sign then loads level 5 in the juego scene.
		juego.mapa("16,14", (4, 1, 1, 32), (4, 2, 1, 33), (4, 3, 1, 29));
		juego.casilla(3, 1, 60);
		Assert.True(manager().get_juego_ganado());
		Assert.Equal(new[]{ 1f, 0.5f, 0.5f }, alfas_estrellas());
		Assert.Equal(1, root.estrellas[3]);
		Assert.Equal(5, root.nivel);
		Assert.Equal(1, PlayerPrefs.GetInt("star_3", 0));
		Assert.Equal(5, PlayerPrefs.GetInt("nivel_actual", 0));
		Assert.True(juego.dijo("sound: music_festeja at volume 1.00 (loop)"));
		juego.click_en("cartel_win(Clone)");
		Assert.Equal("juego", Engine.scene);
		Assert.Equal(5, root.nivel_actual);
	}

	[Fact]
	public void victoria_en_el_ultimo_nivel_del_mundo_vuelve_al_menu(){
		juego.iniciar();
		juego.mapa("16,14", (4, 1, 1, 32), (4, 2, 1, 29));
		// With nivel_actual 8 this is the world's last level, so the win moves root.mundo to 2 and
		// the sign leads to the main menu instead of a next level.
		root.nivel_actual = 8;
		root.nivel_real = 7;
		juego.casilla(2, 1, 40);
		Assert.Equal(2, root.mundo);
		juego.click_en("cartel_win(Clone)");
		Assert.Equal("main_menu", Engine.scene);
	}

	[Fact]
	public void save_level_guarda_lo_mejor_deja_el_nivel_de_otro_mundo_y_el_ultimo_gana_el_juego(){
		// The preferences give star_7=3, world 2 and reached level 5; save_level(1) keeps the
		// stored 3 stars because 1 is lower, and at difficulty 3 it stores medal 2.
		juego.iniciar(("star_7", 3), ("mundo", 2), ("nivel", 5));
		root.difficulty = 3;
		root.nivel_real = 7;
		root.nivel_actual = 8;
		root.save_level(1);
		Assert.Equal(3, root.estrellas[7]);
		Assert.Equal(2, root.medallas[7]);
		//repetir el ultimo nivel de un mundo anterior deja el nivel alcanzado y pasa al mundo siguiente
		Assert.Equal(5, root.nivel);
		Assert.Equal(2, root.mundo_actual);
		//el ultimo nivel del ultimo mundo gana el juego y deja sus niveles abiertos
		root.mundo_actual = root.mundo = 8;
		root.nivel_actual = 8;
		root.save_level(3);
		Assert.True(root.ganaste_el_juego);
		Assert.Equal(9, root.nivel);
	}

	[Fact]
	public void victoria_por_casillas_pide_a_cada_personaje_en_la_suya(){
		juego.iniciar();
		// Each target cell accepts only its own character: the first one walked to (3,3) does not
		// win, moving it on to (3,1) still does not, and only once the second reaches (3,3) is the
		// game won.
		juego.mapa("16,14", (4, 1, 1, 32), (4, 1, 3, 31), (4, 3, 1, 29), (4, 3, 3, 28));
		juego.casilla(3, 3, 60);
		Assert.False(manager().get_juego_ganado());
		juego.casilla(3, 1, 60);
		Assert.False(manager().get_juego_ganado());
		juego.casilla(1, 3, 1);
		juego.casilla(3, 3, 60);
		Assert.True(manager().get_juego_ganado());
	}

	[Fact]
	public void mision_de_matar_gana_cuando_cae_el_ultimo_guardia(){
		juego.iniciar();
		juego.mapa("16,14,1", (4, 1, 1, 32), (6, 6, 1, 31), (6, 6, 3, 31));
		GameObject[] _guardias = juego.con_tag("enemigo");
		_guardias[0].GetComponent<enemigo_mapa_bh>().recive_dmg(1, "expl");
		juego.orden("frames 60");
		Assert.False(manager().get_juego_ganado());
		juego.casilla(12, 1);
		_guardias[1].GetComponent<enemigo_mapa_bh>().recive_dmg(1, "expl");
		juego.orden("frames 60");
		Assert.True(manager().get_juego_ganado());
		//el fin de la caminata no gana otra vez
		juego.orden("frames 200");
		Assert.Single(Engine.SceneObjects, g => g.name == "cartel_win(Clone)");
		Assert.Equal(5, root.nivel);
	}

	[Fact]
	public void perder_y_luego_reiniciar_o_salir(){
		juego.iniciar();
		root.difficulty = 2;
		// Round 0 builds the map, walks into the guard's range and presses reset; round 1 replays
		// the reloaded level and presses exit, so exactly two "scene: juego" lines are printed,
		// one from mapa and one from the reset.
		for (int i = 0; i < 2; i++){
			if(i == 0) juego.mapa("16,14", (4, 1, 1, 32), (6, 4, 3, 31), (7, 4, 3, 9));
			juego.casilla(5, 1, 100);
			Assert.True(manager().get_juego_perdido());
			juego.click_en(i == 0 ? "btn_reset" : "btn_exit");
			juego.orden("frames 1");
		}
		Assert.Equal(2, juego.salida.ToString().Split("scene: juego").Length - 1);
		Assert.Equal("main_menu", Engine.scene);
	}

	[Fact]
	public void opciones_en_juego_pausan_el_mapa(){
		juego.iniciar();
		juego.mapa("16,14", (4, 1, 1, 32));
		juego.click_en("btn_options");
		Assert.NotNull(GameObject.Find("options_mapa(Clone)"));
		Assert.True(manager().get_pause_opt());
		juego.casilla(3, 1, 60);
		Assert.Equal(new[]{ 1, 1 }, juego.casilla_de(juego.personaje(1).gameObject));
	}

	[Fact]
	public void ayuda_del_personaje_pausa_y_se_cierra_tras_el_click(){
		juego.iniciar();
		juego.mapa("16,14", (4, 1, 1, 32));
		juego.click_en("icono_help");
		Assert.Equal("help_mono", juego.uno<SpriteRenderer>("help_screen(Clone)").sprite.name);
		Assert.True(manager().get_pause_opt());
		// The click closes the help sheet only after a short delay: it is still there after 3
		// frames and gone, with the pause lifted, after 2 more.
		juego.orden("click 8 -4", "frames 3");
		Assert.NotNull(GameObject.Find("help_screen(Clone)"));
		juego.orden("frames 2");
		Assert.Null(GameObject.Find("help_screen(Clone)"));
		Assert.False(manager().get_pause_opt());
	}

	[Fact]
	public void anuncio_tras_ganar_su_click_va_a_adjust_por_plataforma_salvo_version_completa(){
		juego.iniciar();
		juego.mapa("16,14", (4, 1, 1, 32), (4, 2, 1, 29));
		juego.casilla(2, 1, 40);
		Assert.True(juego.dijo("ad: interstitial at Home Screen"));
		// The ad command clicks the interstitial shown after the win, and the click reports an
		// Adjust event named for the current platform; root.show_ad shows a new one, because a
		// click with nothing shown does nothing.
		juego.orden("ad");
		Assert.True(juego.dijo("adjust: event ADJUST_EVENT_CLICK_AD_ANDROID"));
		Application.platform = RuntimePlatform.IPhonePlayer;
		root.show_ad();
		juego.orden("ad");
		Assert.True(juego.dijo("adjust: event ADJUST_EVENT_CLICK_AD_IOS"));
		juego.iniciar(("full_game", 1));
		juego.mapa("16,14", (4, 1, 1, 32), (4, 2, 1, 29));
		juego.casilla(2, 1, 40);
		Assert.True(manager().get_juego_ganado());
		Assert.False(juego.dijo("ad: interstitial"));
	}

	[Fact]
	public void huellas_y_efectos_se_van_y_el_texto_de_ayuda_aparece(){
		juego.iniciar();
		juego.orden("click 0 20", "frames 14");
		float _alfa = juego.uno<SpriteRenderer>("texto_help").color.a;
		juego.orden("frames 200");
		Assert.True(_alfa < 1);
		Assert.Equal(1, juego.uno<SpriteRenderer>("texto_help").color.a);
		juego.mapa("16,14", (4, 1, 1, 32));
		juego.casilla(2, 1, 1);
		Assert.NotNull(GameObject.Find("pisada(Clone)"));
		Assert.NotNull(GameObject.Find("eff_flecha_camina(Clone)"));
		juego.orden("frames 20");
		Assert.Null(GameObject.Find("eff_flecha_camina(Clone)"));
		juego.orden("frames 80");
		Assert.Null(GameObject.Find("pisada(Clone)"));
	}
}
