/*
 * Fades a victory sign in from transparent, dims unearned stars to half opacity, and on click
 * loads the ending, the main menu or the game scene.
 */
using UnityEngine;

public class cartel_victoria_bh : MonoBehaviour 
{
	private SpriteRenderer sp_renderer;
	private float alpha = 0;
	public GameObject[] estrellas;
	// Use this for initialization
	void Start () 
	{
		sp_renderer = GetComponent<SpriteRenderer>();
		root.change_alpha(alpha,sp_renderer);
		root.ad_chartboost();

	}

	public void check_estrellas(int _estrellas)
	{
		// Missing stars dim from the highest index down, so earning 1 star dims indices 2 and 1.
		if(_estrellas < 3) root.change_alpha(0.5f,estrellas[2].GetComponent<SpriteRenderer>());
		if(_estrellas < 2) root.change_alpha(0.5f,estrellas[1].GetComponent<SpriteRenderer>());	
		if(_estrellas < 1) root.change_alpha(0.5f,estrellas[0].GetComponent<SpriteRenderer>());
	}

	// Update is called once per frame
	void Update () 
	{
		// Alpha rises 0.05 per frame, so the sign is fully opaque after about 20 frames.
		if(alpha < 1)
		{
			alpha += 0.05f;
			root.change_alpha(alpha,sp_renderer);
		}
	}
	void OnMouseUpAsButton()
	{
		if(!root.ganaste_el_juego)
		{
			root.add_loading_screen();			
			if(root.nivel_actual == 1)
			{
				Application.LoadLevel("main_menu");
			}
			else
			{
				Application.LoadLevel("juego");
			}
		}
		else
		{
			root.add_loading_screen();
			Application.LoadLevel("ending");
		}
		
	}
}
