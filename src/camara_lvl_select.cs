/*
 * Moves a level-select camera vertically. After start_caida it falls under constant gravity and
 * bounces off piso's height at a fraction of its speed until the rebound is negligible. From then
 * on it eases toward the player without dropping below piso. The fall only happens when
 * root.mundo_actual is 1; otherwise following starts at once.
 */
using UnityEngine;

public class camara_lvl_select : MonoBehaviour {
	
	public GameObject player;
	public GameObject piso;
	public GameObject menu_niveles;
	public GameObject btn_opt_chico;
	public GameObject texto_help;
	
	private float speed_y;
	private float gravedad=0.01f;
	private float speed_y_follow=26;
	private float offset_camara_y=0.5f;
	private float bounce_rate=0.3f;
	private bool caer;
	private bool follow_player=false;
	
	void Start () {
	
	}
	
	public void start_caida()
	{
		caer=true;
		if(root.mundo_actual==1)
		{
			
		}
		else
		{
			end_caida();
		}
		btn_opt_chico.SetActive(true);
		texto_help.SetActive(true);
		menu_niveles.GetComponent<menu_niveles_bh>().show_me();
	}
	
	public void follow()
	{
		follow_player=true;
	}
	
	//---------------CAIDA
	void check_rebote()
	{
		if(check_bounds())
		{
			grounded();
			// A bounce reverses and scales the velocity, so a hit at -0.1 gives +0.03. The fall
			// ends once the speed is at most gravedad.
			speed_y*=-bounce_rate;
			if(Mathf.Abs(speed_y)<=gravedad)
			{
				end_caida();
			}
		}
	}
	
	void end_caida()
	{
		speed_y=0;
		caer=false;
		follow_player=true;
	}
	
	bool check_bounds()
	{
		return (transform.position.y-root.camara_altura < piso.transform.position.y );
	}
	
	void change_piso()
	{
		Vector3 pos_player=new Vector3(0,player.transform.position.y- root.camara_altura,0 );
		
		if(pos_player.y > piso.transform.position.y)
		{
			piso.transform.position=pos_player;
		}
	}
	void grounded()
	{
		transform.position=new Vector3(transform.position.x,piso.transform.position.y+ root.camara_altura,transform.position.z);
	}
	
	void Update () {
		
		if(caer)
		{
			transform.position+=new Vector3(0,speed_y,0);
			speed_y-=gravedad;
			check_rebote();
		}else if(follow_player)
		{
			// Closes 1/26 of the gap to the player's height minus offset_camara_y each frame.
			transform.position+=new Vector3(0,-transform.position.y+ player.transform.position.y -offset_camara_y,0)/speed_y_follow;
			if(check_bounds())
			{
				grounded();
			}
		}
		
	}
}
