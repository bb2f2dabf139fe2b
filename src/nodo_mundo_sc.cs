using UnityEngine;

/// <summary>
/// A world map node. It is hidden at start by disabling its sprite, collider and path object, and
/// init reveals it once root.mundo reaches its world number. A click sends the player icon toward
/// it.
/// </summary>
public class nodo_mundo_sc : MonoBehaviour {

	public int mundo;
	public GameObject camino;
	
	SpriteRenderer sp_renderer;
	public BoxCollider2D colision;


	// Use this for initialization
	void Start () {
		sp_renderer = gameObject.GetComponent<SpriteRenderer>();
		// Replaces any inspector-assigned collider with this object's own one.
		colision = gameObject.GetComponent<BoxCollider2D>();
		
		hide_show(false);
	}
	
	void hide_show(bool _n) {
		sp_renderer.enabled = _n;
		colision.enabled = _n;
		if (camino != null) {
			camino.SetActive(_n);
		}
	}
	
	public void init() {
		if (root.mundo >= mundo) {
			hide_show(true);
		}
	}

	void OnMouseUpAsButton() {
		GameObject.FindGameObjectWithTag("Player").GetComponent<icono_player_bh>().change_mundo(mundo);
	}

}
