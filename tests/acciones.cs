/*
 * Exercises each character and map object in small scenes: every test restarts from the splash
 * with juego.iniciar, builds a map with juego.mapa, then clicks grid cells and runs frames before
 * checking components, walk nodes and printed output. Cells given to mapa are (layer, column, row,
 * value), and layer 3 starts at 1 everywhere, so a 0 there is a wall. The frame count after each
 * click is all the time a walk, push or animation gets, so cutting one can leave the next
 * assertion looking at a half-finished move.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static juego;

public class acciones {

	static T[] todos<T>(string _tag){
		// Reads T from every object with the tag, in the order FindGameObjectsWithTag returns
		// them; tests pick [0] or [1] by that order, so adding a tagged object to a map can change
		// which one they get.
		return juego.con_tag(_tag).Select(g => g.GetComponent<T>()).ToArray();
	}

	// el unico icono de accion y el objeto que lo lleva
	static Transform con_icono(){
		// Assert.Single fails on zero or several icono clones, so this also checks that exactly
		// one action icon is shown; the parent is the object it marks.
		return Assert.Single(Engine.SceneObjects, g => g.name == "icono(Clone)").transform.parent;
	}

	[Fact]
	public void daga_del_ninja_mata_al_guardia_vecino_que_se_desvanece(){
		juego.iniciar();
		juego.mapa("16,14", (4, 2, 1, 31), (6, 3, 1, 31), (7, 3, 1, 10));
		enemigo_mapa_bh _guardia = todos<enemigo_mapa_bh>("enemigo")[0];
		Assert.True(nodo(3, 2).get_nodo()[6]);
		// The hit lands within 13 frames of the click on cell (3,1): hp is 0 and the dagger sound
		// is printed.
		juego.casilla(3, 1, 13);
		Assert.Equal(0, _guardia.get_hp());
		Assert.True(juego.dijo("sound: fx_dagger"));
		Assert.False(nodo(3, 2).get_nodo()[6]);
		juego.orden("frames 45");
		Assert.Empty(juego.con_tag("enemigo"));
	}

	[Fact]
	public void sniper_toma_balas_del_cofre_y_dispara_a_un_guardia_lejano(){
		juego.iniciar();
		juego.mapa("16,14", (4, 1, 1, 30), (5, 3, 2, 74), (6, 9, 4, 31), (7, 9, 4, 10));
		player_mapa_bh _sniper = juego.personaje(3);
		enemigo_mapa_bh _guardia = todos<enemigo_mapa_bh>("enemigo")[0];
		// 50 frames after the click on (3,1), the sniper holds one bullet, the chest node shows
		// caja_vacia, the counter reads balas_1 and the guard's overlay icon is on.
		juego.casilla(3, 1, 50);
		Assert.Equal(1, _sniper.get_cant_disparos());
		Assert.Equal("caja_vacia", nodo(3, 2).get_tile_grafico().GetComponent<SpriteRenderer>().sprite.name);
		Assert.Equal("balas_1", juego.uno<SpriteRenderer>("contador_balas").sprite.name);
		Assert.True(_guardia.overlay_icon_sp_render.enabled);
		juego.casilla(9, 4, 13);
		Assert.Equal(0, _guardia.get_hp());
		Assert.Equal(0, _sniper.get_cant_disparos());
		Assert.True(juego.dijo("sound: fx_disparo"));
	}

	[Fact]
	public void mono_empuja_caja_que_patina_en_hielo_y_bloque_de_color_abre_su_puerta(){
		juego.iniciar();
		juego.mapa("16,14", (4, 1, 1, 32), (5, 3, 1, 140), (1, 3, 1, 33), (1, 4, 1, 32), (1, 5, 1, 32),
			(5, 3, 3, 184), (1, 3, 3, 33), (1, 4, 3, 47), (7, 4, 3, 5), (5, 8, 3, 26), (7, 8, 3, 5));
		GameObject _caja = juego.con_tag("objeto_movil")[0];
		// Walking beside the box puts the single action icon on it; the click on its own cell
		// (3,1) then pushes it, and it slides two cells to (5,1).
		juego.casilla(2, 1, 25);
		Assert.Equal(_caja.transform, con_icono());
		juego.casilla(3, 1, 80);
		en(_caja.transform, 5, 1);
		//el bloque de color queda trabado en su piso y abre la puerta 5
		juego.casilla(2, 3, 50);
		juego.casilla(3, 3, 60);
		Assert.DoesNotContain(true, nodo(4, 3).get_tipo_piso_empujable());
		Assert.False(nodo(8, 3).get_no_caminable());
	}

	[Fact]
	public void mono_rompe_un_objeto_y_libera_el_paso(){
		juego.iniciar();
		//menos voces de golpe que de seleccion, y la seleccion ya sono
		music_repository.music_box.mono_att = new[]{ new AudioClip("mono_att_0") };
		juego.mapa("16,14", (4, 1, 1, 32), (5, 2, 1, 114));
		juego.orden("frames 60");
		juego.casilla(1, 1, 1);
		juego.casilla(2, 1, 13);
		Assert.Empty(juego.con_tag("objeto_movil"));
		Assert.True(juego.dijo("sound: fx_romper"));
		juego.casilla(2, 1, 25);
		en(juego.personaje(1), 2, 1);
	}

	[Fact]
	public void ninja_cambia_lugar_con_el_muneco_y_pasa_por_el_orbe(){
		juego.iniciar();
		juego.mapa("16,14", (4, 1, 1, 31), (5, 3, 1, 180), (5, 6, 1, 181));
		player_mapa_bh _ninja = juego.personaje(2);
		GameObject _muneco = juego.con_tag("objeto_movil")[0];
		juego.casilla(1, 1, 1);
		juego.casilla(3, 1, 1);
		en(_ninja, 3, 1);
		en(_muneco.transform, 1, 1);
		Assert.True(juego.dijo("sound: fx_warp"));
		juego.casilla(6, 1, 1);
		en(_ninja, 5, 1);
	}

	[Fact]
	public void sniper_prende_la_mecha_y_el_barril_explota_en_cadena_y_mata_al_guardia(){
		juego.iniciar();
		juego.mapa("16,14", (4, 2, 1, 30), (5, 3, 1, 183), (5, 4, 1, 182), (6, 5, 1, 31), (7, 5, 1, 7));
		juego.casilla(2, 1, 1);
		juego.casilla(3, 1);
		Assert.True(juego.dijo("sound: fx_mecha"));
		// By 180 frames one of the two movable objects has exploded and freed (3,1); the 12 more
		// frames let the chain take the second one and the guard.
		juego.orden("frames 180");
		Assert.Single(juego.con_tag("objeto_movil"));
		Assert.False(nodo(3, 1).get_no_caminable());
		Assert.True(juego.dijo("sound: fx_expl"));
		juego.orden("frames 12");
		Assert.Empty(juego.con_tag("objeto_movil"));
		Assert.Equal(0, todos<enemigo_mapa_bh>("enemigo")[0].get_hp());
	}

	[Fact]
	public void palanca_abre_la_puerta_y_al_cerrarla_aplasta_al_que_esta_encima(){
		juego.iniciar();
		juego.mapa("16,14", (4, 2, 1, 32), (5, 3, 1, 25), (7, 3, 1, 5), (5, 5, 3, 26), (7, 5, 3, 5), (4, 5, 4, 31));
		juego.casilla(2, 1, 1);
		juego.casilla(3, 1, 1);
		Assert.True(nodo(5, 3).get_no_caminable());
		juego.orden("frames 20");
		Assert.False(nodo(5, 3).get_no_caminable());
		// The character at (5,4) is selected and walked onto the open door; pulling the lever
		// again shuts the door on it, which loses the game.
		juego.casilla(5, 4, 1);
		juego.casilla(5, 3, 30);
		juego.casilla(2, 1, 1);
		juego.casilla(3, 1, 1);
		Assert.True(manager().get_juego_perdido());
		Assert.True(juego.dijo("sound: ninja_die"));
	}

	[Fact]
	public void cierra_mata_al_personaje_y_al_guardia_que_toca(){
		juego.iniciar();
		juego.mapa("16,14", (4, 2, 2, 32), (3, 1, 2, 0), (3, 7, 2, 0), (6, 4, 2, 30), (7, 4, 2, 1), (6, 6, 2, 31), (7, 6, 2, 9));
		// No click is given, so everything here moves on its own; the game is lost within 40
		// frames, and the hp check allows values below 0.
		juego.orden("frames 40");
		Assert.True(manager().get_juego_perdido());
		juego.orden("frames 110");
		Assert.True(todos<enemigo_mapa_bh>("enemigo")[0].get_hp() <= 0);
	}

	[Fact]
	public void casa_transparente_con_personaje_dentro_y_la_solida_bloquea(){
		juego.iniciar();
		juego.mapa("16,14", (4, 1, 1, 32), (5, 6, 4, 136), (5, 12, 5, 120));
		SpriteRenderer _casa = juego.con_tag("casas")[0].GetComponent<SpriteRenderer>();
		juego.casilla(3, 2, 70);
		Assert.Equal(0, _casa.color.a);
		juego.casilla(3, 5, 70);
		Assert.Equal(1, _casa.color.a);
		Assert.True(nodo(11, 4).get_no_caminable());
	}

	[Fact]
	public void hielo_hace_patinar_hasta_chocar_y_el_mono_se_agacha_en_la_rendija(){
		juego.iniciar();
		juego.mapa("16,14", (4, 1, 1, 32), (1, 2, 1, 32), (1, 3, 1, 32), (1, 4, 1, 32), (3, 5, 1, 0), (5, 4, 2, 171));
		player_mapa_bh _mono = juego.personaje(1);
		// The three layer-1 cells on row 1 carry the mono on from a single click at (2,1) until
		// the wall at (5,1) stops it on (4,1).
		juego.casilla(2, 1, 90);
		en(_mono, 4, 1);
		SpriteRenderer _rendija = nodo(4, 2).get_rendija_objetivo().GetComponent<SpriteRenderer>();
		juego.casilla(4, 2, 10);
		Assert.Equal(0.5f, _rendija.color.a);
		Assert.True(_mono.GetComponent<Animator>().GetBool("agachado"));
		juego.casilla(4, 3, 50);
		Assert.Equal(1, _rendija.color.a);
	}

	// ---------------------------------------------------------- reglas

	[Fact]
	public void empuje_segun_el_piso_y_nunca_hacia_un_piso_no_empujable(){
		juego.iniciar();
		juego.mapa("16,14", (4, 3, 3, 32), (1, 3, 3, 33), (5, 3, 2, 140), (1, 3, 2, 34), (1, 3, 1, 33), (5, 3, 4, 140), (1, 3, 4, 35));
		GameObject _mono = juego.personaje(1).gameObject;
		objeto_movil_mapa_bh[] _cajas = todos<objeto_movil_mapa_bh>("objeto_movil");
		//su piso no deja empujar hacia arriba
		Assert.False(_cajas[0].check_direccion_empuje(_mono));
		//abajo no hay piso empujable
		Assert.False(_cajas[1].check_direccion_empuje(_mono));
	}

	[Fact]
	public void cierra_gira_al_chocar_segun_su_comportamiento(){
		juego.iniciar();
		//caja de paredes con el interior en columnas 2-4, filas 1-3
		var _celdas = Enumerable.Range(1, 5).SelectMany(c => new[]{ (3, c, 0, 0), (3, c, 4, 0) })
			.Concat(Enumerable.Range(1, 3).SelectMany(f => new[]{ (3, 1, f, 0), (3, 5, f, 0) }))
			.Concat(new[]{ (6, 3, 1, 30), (7, 3, 1, 2), (6, 4, 1, 30), (7, 4, 1, 4), (6, 3, 2, 30), (7, 3, 2, 1), (6, 4, 3, 30), (7, 4, 3, 3) });
		juego.mapa("16,14", _celdas.ToArray());
		GameObject[] _cierras = Engine.SceneObjects.Where(g => g.name == "cierra(Clone)").ToArray();
		// Joins column and row digits, so cell (3,1) reads "31"; this stays unambiguous only while
		// both are single digits, which the walled box keeps.
		string casilla(GameObject _g) => string.Concat(juego.casilla_de(_g));
		List<string>[] _caminos = _cierras.Select(g => new List<string>{ casilla(g) }).ToArray();
		// A cell is added only when it differs from the last one recorded, so each path lists the
		// visited cells in order without repeats; k stops at 4 because exactly four cierras are
		// placed.
		for (int i = 0; i < 190; i++){
			juego.orden("frames 1");
			for (int k = 0; k < 4; k++) if(_caminos[k].Last() != casilla(_cierras[k])) _caminos[k].Add(casilla(_cierras[k]));
		}
		// In the first nine cells the first cierra bounces along column 3 between rows 1 and 3,
		// the third along row 2 between columns 2 and 4, and the second and fourth go round the
		// walls in opposite directions.
		Assert.Equal(new[]{
			"31 32 33 32 31 32 33 32 31",
			"41 31 21 22 23 33 43 42 41",
			"32 22 32 42 32 22 32 42 32",
			"43 33 23 22 21 31 41 42 43" }, _caminos.Select(c => string.Join(" ", c.Take(9))));
	}

	[Fact]
	public void orbe_no_lleva_a_ninguna_casilla_si_la_del_lado_del_ninja_no_es_caminable(){
		juego.iniciar();
		juego.mapa("16,14", (4, 1, 1, 31), (5, 4, 1, 181), (3, 3, 1, 0));
		// The wall at (3,1) is the orb's neighbour on the ninja's side (ninja at (1,1), orb at
		// (4,1)), so there is no landing cell and null comes back.
		Assert.Null(todos<objeto_movil_mapa_bh>("objeto_movil")[0].get_teleport_orb_node(juego.personaje(2).gameObject));
	}
}
