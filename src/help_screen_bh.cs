/*
 * Displays the help sprite that init picks by index from _diff, and once clicked counts down five
 * Update frames before calling set_pause_opt(false) on the manager-tagged object and destroying
 * itself.
 */
using UnityEngine;

public class help_screen_bh : MonoBehaviour {
	
	private SpriteRenderer sp_renderer;
	public Sprite[] _diff = new Sprite[3];
	private bool destruir;
	private int time_to_live = 5;

	public void init( int _tipo) {

		sp_renderer = gameObject.GetComponent<SpriteRenderer>();
		sp_renderer.sprite = _diff[_tipo];

	}

	void OnMouseUpAsButton() {

		destruir = true;
	
	}

	void Update () {
		if (destruir) {
			if (time_to_live > 0) {
				time_to_live --;


				if (time_to_live == 0) {
					GameObject.FindGameObjectWithTag("manager").GetComponent<game_manager_bh>().set_pause_opt(false);
					Destroy(gameObject);
				}
			}

			

			

		}


	}//up
}//class
