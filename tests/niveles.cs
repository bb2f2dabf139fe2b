/*
 * Loads each of the eight world 1 levels from the menu with level 8 reached and checks that every
 * map builds 224 walk nodes (16 by 14), has a star, and has either a victory cell or the kill
 * mission. Level 1 has only the mono, and levels 1 to 3 include character n and open paused on its
 * help sheet.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class niveles {

	[Fact]
	public void cada_nivel_del_mundo_1_se_construye_desde_el_menu(){
		string[] _ayudas = { "help_mono", "help_ninja", "help_sniper" };
		for (int n = 1; n <= 8; n++){
			juego.iniciar(("nivel", 8));
			juego.nivel(n);
			game_manager_bh _m = GameObject.FindGameObjectWithTag("manager").GetComponent<game_manager_bh>();
			nodo_caminata_bh[] _nodos = juego.con_tag("nodo_caminata").Select(g => g.GetComponent<nodo_caminata_bh>()).ToArray();
			int[] _tipos = juego.con_tag("Player").Select(p => p.GetComponent<player_mapa_bh>().get_tipo()).ToArray();
			Assert.Equal(224, _nodos.Length);
			Assert.Contains(_nodos, x => x.get_estrella_objetivo() != null);
			Assert.True(_nodos.Any(x => x.get_player_victory() > 0) || juego.uno<SpriteRenderer>("texto_mision").sprite.name == "mision_matar_enemigos");
			if(n == 1) Assert.Equal(new[]{ 1 }, _tipos);
			if(n <= 3){
				Assert.Contains(n, _tipos);
				Assert.Equal(_ayudas[n - 1], juego.uno<SpriteRenderer>("help_screen(Clone)").sprite.name);
				Assert.True(_m.get_pause_opt());
			}
		}
	}
}
