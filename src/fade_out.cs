/*
 * Fades the first SpriteRenderer on this object: after retardo frames, alpha drops each frame
 * until it reaches zero, and then the object is optionally destroyed.
 */
using UnityEngine;

public class fade_out : MonoBehaviour
{
	public SpriteRenderer[] sp_renderer;
	public int retardo = 60;
	public bool destruir_despues_de_fade = true;
	public float start_alpha = 1f;

	void Start()
	{
		sp_renderer = gameObject.GetComponents<SpriteRenderer>();
		Color cambio = sp_renderer[0].color;
		cambio.a = start_alpha;
		sp_renderer[0].color = cambio;
	}

	void Update()
	{
		if (retardo <= 0)
		{
			Color cambio = sp_renderer[0].color;
			// The step is applied once per frame, so fade speed depends on frame rate; from alpha
			// 1 it takes about 21 frames.
			cambio.a -= 0.05f;

			if (cambio.a >= 0)
				sp_renderer[0].color = cambio;
			else
			{
				cambio.a = 0;
				sp_renderer[0].color = cambio;

				if (destruir_despues_de_fade)
					Destroy(gameObject);
			}
		}
		else
			retardo -= 1;
	}
}
