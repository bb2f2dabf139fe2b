/*
 * init stores the type string and parent, lets change_graf choose the matching sprite, and shrinks
 * the icon to 0.75 on x and y.
 */
using UnityEngine;

public class icono_mapa : MonoBehaviour {
	
	private SpriteRenderer sp_renderer;
	private GameObject padre;
	private string tipo;


	public Sprite empuje;
	public Sprite mecha;
	public Sprite teleport;
	public Sprite daga;
	public Sprite mira;
	public Sprite palanca;
	public Sprite romper;

	


	public void init (string _tipo, GameObject  _padre) {
		
		// The renderer is fetched here, so change_graf works only after init.
		sp_renderer = gameObject.GetComponent<SpriteRenderer>();
		tipo = _tipo;
		padre = _padre;
		change_graf();

		transform.localScale = new Vector3(0.75f, 0.75f, 1.0f);
		
	}

	
	private void change_graf() {
		Sprite _sp = empuje;
		
		// Both teleport and teleport_swich show the teleport sprite. Any unmatched string, null
		// included, falls back to empuje.
		switch (tipo) {
			case ("empuje"):		
				_sp = empuje;		
				break;
				
			case ("mecha"):		
				_sp = mecha;		
				break;
				
			case ("teleport"):		
				_sp = teleport;		
				break;
				
			case ("teleport_swich"):		
				_sp = teleport;		
				break;
				
			case ("daga"):	
				_sp = daga;		
				break;
				
			case ("mira"):	
				_sp = mira;		
				break;
				
			case ("palanca"):	
				_sp =this.palanca;
				break;

			case ("romper"):	
				_sp = romper;
				break;
				
			default:		
				_sp = empuje;		
				break;
		}

		sp_renderer.sprite = _sp;

	}
	//------------------------------------------------------------
	
	void Update () {
		
	}
	
}
