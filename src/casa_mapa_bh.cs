/*
 * Places a house sprite on the map and ties it to the walk-grid nodes it covers. init sets the
 * sprite, depth, size and manager, and crear_paredes must come after it. crear_paredes records the
 * covered nodes and marks them as house walls when the house is solid. check_player_dentro then
 * hides the sprite while a given tile sits on one of those nodes.
 */
using UnityEngine;

public class casa_mapa_bh : MonoBehaviour 
{
	//componentes	
	private SpriteRenderer sp_renderer;
	private GameObject[] nodos_interior = new GameObject[20];
	public Sprite[] graf_casas;
	//caracteristicas
	private int size_x;
	private int size_y;
	private game_manager_bh game_manager;
	private bool solido;
	// Use this for initialization
	public void init(int _graf, int _size_x, int _size_y,bool _solido)
	{

		sp_renderer = gameObject.GetComponent<SpriteRenderer>();
		sp_renderer.sortingOrder = root.calculate_depth_value(transform.position,1);
		sp_renderer.sortingLayerName = "objetos";
		sp_renderer.sprite = graf_casas[_graf];
		size_x = _size_x;
		size_y = _size_y;
		game_manager = GameObject.FindGameObjectWithTag("manager").GetComponent<game_manager_bh>();
		solido = _solido;
	}

	void set_alpha(float _alpha)
	{
		root.change_alpha(_alpha,sp_renderer);
	}

	public void check_player_dentro(GameObject _tile)
	{
		// The alpha becomes 0 only if the tile's x and y exactly equal those of a stored node;
		// otherwise the sprite is shown at full alpha.
		float alpha = 1;
		foreach(GameObject nodo_interior in nodos_interior)
		{
			if(nodo_interior != null && _tile != null)
			{
				if(_tile.transform.position.x == nodo_interior.transform.position.x)
				{
					if(_tile.transform.position.y == nodo_interior.transform.position.y)
					{
						alpha = 0;
					}
				}
			}
		}
		set_alpha(alpha);
	}

	public void crear_paredes()
	{
		GameObject tile;
		int indx = 0;
		for(int i = 0; i < size_x; i++)
		{
			for(int j = 0; j < size_y; j++)
			{
				// Columns step left by ancho_tile and rows step up by alto_tile from the house
				// position, so a house of size 2 by 3 checks six nodes.
				tile = get_nodo(transform.position.x - root.ancho_tile * i, transform.position.y + root.alto_tile * j);
				if(tile != null )
				{
					if(solido)
					{
						tile.GetComponent<nodo_caminata_bh>().set_pared_casa();
					}	
					// Only nodes that are found take a slot, and the array holds 20.
					nodos_interior[indx] = tile;
					indx++;
				}
			}
		}
	}

	GameObject get_nodo(float _x, float _y)
	{
		int[] grid = root.position_to_grid(_x,_y);
		GameObject tile = game_manager.get_nodo_caminata(grid[0],grid[1]);
		return tile;
	}

	// Update is called once per frame
	void Update () 
	{
	
	}
}
