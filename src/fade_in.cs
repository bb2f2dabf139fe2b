using UnityEngine;

/// <summary>
/// Fades the object's first sprite in from transparent after waiting retardo frames, keeping the
/// optional mouse collider off until it is fully opaque, then removes this component.
/// </summary>
public class fade_in : MonoBehaviour
{
	public SpriteRenderer[] sp_renderer;
	public int retardo;
	public Collider2D detector_mouse;
	
	// Use this for initialization
	void Start ()
	{
		// Overwrites any inspector-assigned array with this object's own renderers.
		sp_renderer = gameObject.GetComponents<SpriteRenderer>();
		Color _color = sp_renderer[0].color;
		_color.a = 0f;
		sp_renderer[0].color = _color;
		
		if (detector_mouse != null) {
			detector_mouse.enabled = false;
		}
		
	}

	// Update is called once per frame
	void Update ()
	{
		if (retardo <= 0) {
			Color _color = sp_renderer[0].color;
			// At 0.05 per frame the fade from 0 takes about 20 frames. The step that passes 1
			// clamps alpha to 1 and enables the collider.
			_color.a += 0.05f;
		
			if (_color.a <= 1f) {
				sp_renderer[0].color = _color;
		
			} else {
				_color.a = 1f;
				sp_renderer[0].color = _color;
				
				if (detector_mouse != null) {
					detector_mouse.enabled = true;
				}
				
				Destroy(gameObject.GetComponent<fade_in>());
			}
			
		} else {
			retardo--;
		}
	}
}
