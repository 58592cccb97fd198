/*
 * Puts this object's renderer on the TopLayer sorting layer at the order set in the Inspector when
 * the scene starts. A SpriteRenderer takes precedence, a MeshRenderer is used only when there is
 * no sprite, and with neither nothing changes.
 */
using UnityEngine;

public class SortingOrder : MonoBehaviour
{
    public const string                 LAYER_NAME = "TopLayer";

    public int                          sortingOrder;

    SpriteRenderer                      sprite;
    MeshRenderer                        meshrenderer;

	// Use this for initialization
	void Start ()
    {
        sprite                          = GetComponent<SpriteRenderer>();
        meshrenderer                    = GetComponent<MeshRenderer>();

        if(sprite)
        {
            sprite.sortingOrder         = sortingOrder;
            sprite.sortingLayerName     = LAYER_NAME;
        }
        else if(meshrenderer)
        {
            meshrenderer.sortingOrder   = sortingOrder;
            meshrenderer.sortingLayerName = LAYER_NAME;
        }
	}
}
