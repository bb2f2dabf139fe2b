/*
 * Places an effect sprite on the "objetos" sorting layer, with a depth order taken from its
 * position, and optionally parents it to an object passed to init.
 */
using UnityEngine;

public class fx_auto_reciclable : MonoBehaviour
{
	private GameObject padre;

	public void init(GameObject _padre)
	{
		padre = _padre;
	}

	void Start()
	{
		SpriteRenderer sprite_render = gameObject.GetComponent<SpriteRenderer>();
		sprite_render.sortingOrder = root.calculate_depth_value(transform.position, 1);
		sprite_render.sortingLayerName = "objetos";
		// init must run before Start for this to apply; the depth then follows the parent's
		// position rather than the effect's own.
		if (padre != null)
		{
			transform.parent = padre.transform;
			sprite_render.sortingOrder = root.calculate_depth_value(padre.transform.position, 1);
		}
	}

	public void reciclar()
	{
		Destroy(gameObject);
	}
}
