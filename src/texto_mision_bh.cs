using UnityEngine;

public class texto_mision_bh : MonoBehaviour {

    //componentes
    public SpriteRenderer sp_renderer;
    public Sprite mision_matar_enemigos;

    float offset_y = .5f;
    float offset_x = .5f;
	
    // Use this for initialization
	void Start () {
        // resolver la posición en aspect ratio
        root.check_aspect_ratio_change();

        transform.position = Camera.main.transform.position + new Vector3(root.camara_ancho - offset_x, root.camara_altura - offset_y, 10);
	}

    public void change_mision() 
    {
        sp_renderer.sprite = mision_matar_enemigos;
    }
}
