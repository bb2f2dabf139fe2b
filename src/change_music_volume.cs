/*
 * Runs a volume slider. While the mouse is held after pressing the collider, the child bar's x
 * scale follows the cursor offset from the bar's position, clamped to 0..1. That fraction is
 * stored and pushed through set_volumen every frame.
 */
using UnityEngine;

public class change_music_volume : MonoBehaviour {
	public float volumen=1;
	private bool isDown;
	
	private Transform bar;
	private float ancho;
	private float pos_mouse;
	
	void Start () {
		bar = transform.Find("bar");
		// The width is read before the bar is rescaled, so it reflects the bar's starting scale.
		ancho=bar.GetComponent<Renderer>().bounds.size.x;
		get_volumen();
		bar.localScale=new Vector3(volumen,1,1);
	}
	
	void Update () {
		
		if(isDown)
		{
			pos_mouse=Camera.main.ScreenToWorldPoint(Input.mousePosition).x - bar.position.x;
			
			// For example, with a width of 2, a cursor 0.5 to the right gives a scale of 0.25.
			if(pos_mouse>0 && pos_mouse< ancho)
				bar.localScale=new Vector3(pos_mouse/ancho,1,1);
			else if(pos_mouse < 0)
				bar.localScale=new Vector3(0,1,1);
			else
				bar.localScale=new Vector3(1,1,1);
			
			volumen=bar.localScale.x;
			
			set_volumen();
		}
	}
	
	public virtual void get_volumen()
	{
		volumen=music_manager.get_music_volume();
	}
	
	public virtual void set_volumen()
	{
		music_manager.set_music_volume(volumen);
	}
	
	void OnMouseDown () {
		isDown=true;
	}
	
	void OnMouseUp () {
		isDown=false;
	}
	
	void OnMouseEnter () {
	}
	
	void OnMouseExit () {
	}
}
