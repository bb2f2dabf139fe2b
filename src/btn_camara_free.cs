/*
 * Switches the main camera's free movement on and off from a clickable sprite, swapping the on and
 * off sprites and passing each new state to the camera's camara_free_movement component.
 */
using UnityEngine;

public class btn_camara_free : MonoBehaviour {

	bool free_movement = true;
	public Sprite cam_off;
	public Sprite cam_on;
	SpriteRenderer sp_renderer;
	// Use this for initialization
	void Start () 
	{
		sp_renderer = GetComponent<SpriteRenderer>();
		// Because the field starts true, this shows the on sprite and enables free movement before
		// any click.
		if(free_movement)
		{
			free_movement = true;
			sp_renderer.sprite = cam_on;
			Camera.main.GetComponent<camara_free_movement>().set_free_movement(free_movement);
		}
		// Registers this button with the camera script.
		Camera.main.GetComponent<camara_free_movement>().set_btn_camara(gameObject);
	}

	void OnMouseUpAsButton()
	{
		change_free_movement();
	}

	public void change_free_movement()
	{
		if(free_movement)
		{
			free_movement = false;
			sp_renderer.sprite = cam_off;
		}
		else
		{
			free_movement = true;
			sp_renderer.sprite = cam_on;
		}
		Camera.main.GetComponent<camara_free_movement>().set_free_movement(free_movement);
	}
}
