using UnityEngine;

/// <summary>
/// Picks the character icon from progress. While root.mundo is below 2, level 2 shows two players
/// and level 3 or higher shows three. Any later world always shows three.
/// </summary>
public class icono_personaje_sprite_changer : MonoBehaviour {

	public Sprite dos_jugadores;
	public Sprite tres_jugadores;
	
	public SpriteRenderer sp_renderer;

	// Use this for initialization
	void Start () {
		
		if (root.mundo < 2) {
		
			if (root.nivel > 1) {
				sp_renderer.sprite = dos_jugadores;
			}
			
			if (root.nivel > 2) {
				sp_renderer.sprite = tres_jugadores;
			}
			
		} else {
			sp_renderer.sprite = tres_jugadores;
		}
		
	}
}
