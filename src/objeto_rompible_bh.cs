/*
 * Shows the sprite at the given frame index from a shared sprite array and stores the type.
 */
using UnityEngine;

public class objeto_rompible_bh : MonoBehaviour {
	private int tipo;
	private SpriteRenderer sp_renderer;
	
	public void init(int _tipo, int _frame){
		sp_renderer = GetComponent<SpriteRenderer> ();
		sp_renderer.sprite = root.objetos_spr [_frame];
		tipo = _tipo;
	}

}
