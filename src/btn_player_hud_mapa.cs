/*
 * A HUD button bound to one map player. init sets its type and selected state, and Start then
 * picks the sprite for that type and links this button with the matching Player-tagged object in
 * both directions. A click selects that player through the parent hud_juego_mapa and moves the
 * camera to it, while select_player does the same without moving the camera. An inactive button is
 * drawn at half alpha and ignores both.
 */
using UnityEngine;

public class btn_player_hud_mapa : MonoBehaviour {

	private SpriteRenderer sp_renderer;
	private bool selected;
	public SpriteRenderer icono_selected;
	private GameObject target;
	private camara_free_movement cam_script;
	private int tipo = 1;
	private bool boton_activo = true;


	public Sprite[] sp_graf = new Sprite[3];
	// Use this for initialization

	public void init(int _graff, bool _selected)
	{
		// cam_script is set only here, so a click needs init first; tipo indexes sp_graf, which
		// has 3 entries.
		tipo = _graff;
		selected = _selected;
		cam_script = Camera.main.GetComponent<camara_free_movement>();
	}

	public void set_activo(bool _estado)
	{
		boton_activo = _estado;
		if(_estado)
		{
			set_alpha(1);
		}
		else
		{
			set_alpha(0.5f);
		}

	}

	private void set_alpha(float _alpha)
	{
		// Before Start, sp_renderer is still null, so an early set_activo keeps the flag but
		// changes no alpha.
		if(sp_renderer != null)
		{
			Color col = sp_renderer.color;
			col.a = _alpha;
			sp_renderer.color = col;
		}
	}
	void OnMouseUpAsButton()
	{
		select_player_interno();
	}

	//se selecciona sin mover la camara
	public void select_player()
	{
		if(target != null && boton_activo)
		{
			target.GetComponent<player_mapa_bh>().select_me();
			transform.parent.GetComponent<hud_juego_mapa>().change_selected(gameObject, tipo);
		}
		
	}

	//se selecciona y mueve la camara hacia el player
	private void select_player_interno()
	{
		if(target != null && boton_activo)
		{
			target.GetComponent<player_mapa_bh>().select_me();
			transform.parent.GetComponent<hud_juego_mapa>().change_selected(gameObject, tipo);
			cam_script.click_btn_camara();
			cam_script.goto_position(target.transform.position);
		}
		
	}

	void search_target()
	{
		foreach(GameObject contenedor in GameObject.FindGameObjectsWithTag("Player"))
		{
			// Button type 0 matches player type 1. If several players match, the last one found
			// wins.
			if(contenedor.GetComponent<player_mapa_bh>().get_tipo() == tipo+1)
			{
				target = contenedor;
				target.GetComponent<player_mapa_bh>().set_boton_hud(gameObject);
			}
			
		}
	}
	void Start () 
	{
		sp_renderer = gameObject.GetComponent<SpriteRenderer>();
		check_selected();
		sp_renderer.sprite = sp_graf[tipo];
		search_target();
	}

	public int get_tipo()
	{
		return tipo;
	}

	void check_selected()
	{
		if(selected)
		{
			icono_selected.enabled = true;
		}
		else
		{
			icono_selected.enabled = false;
		}
	}
	
	public void set_selected(bool _selected)
	{
		selected = _selected;
		check_selected();
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
