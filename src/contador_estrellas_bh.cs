/*
 * Shows a star-count digit at the camera's top-left corner, half a unit in from each edge.
 */
using UnityEngine;

public class contador_estrellas_bh : MonoBehaviour {

	// Use this for initialization
	private float offset_y = 0.5f;
	private float offset_x = 0.5f;

	public SpriteRenderer sp_renderer;
	public Sprite[] numeros = new Sprite[3];

	void Start () 
	{

		root.check_aspect_ratio_change();
		transform.parent = Camera.main.transform;
		transform.position = Camera.main.transform.position + new Vector3(-root.camara_ancho + offset_x, root.camara_altura - offset_y,0);

	}
	
	public void set_star(int _n)
	{
		// Counts start at 1, so values 1 to 3 use numeros[0] to numeros[2].
		sp_renderer.sprite = numeros[_n-1];
	}
	// Update is called once per frame
	void Update () 
	{
	
	}
}
