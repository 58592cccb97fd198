/*
 * Spawns goo decals and pellets when its object collides. Update counts timer down once per frame.
 * An accepted collision sets timer to 10, so bursts are at least about ten frames apart. Portals
 * and other goo objects are ignored. The original goo scatters five pellets, and a non-original
 * one destroys itself after its first accepted collision.
 */
using UnityEngine;

public class StickyGooGenerator : MonoBehaviour {

	public Object Splat;
    public Object SplatPellet;
    /// <summary>
    /// Counted in frames, not seconds; it starts at 0 and is negative after the first Update.
    /// </summary>
    private int timer;

    public bool OriginalSplat = true;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        timer -= 1;
	}

    void OnCollisionEnter(Collision collisioninfo_)
    {
        if (!(collisioninfo_.gameObject.GetComponent<PortalLogic>() || collisioninfo_.gameObject.GetComponent<StickyGooGenerator>()))
        {
            if (timer < 0)
            {
                timer = 10;

                if (!collisioninfo_.gameObject.GetComponent<PlayerStateManager>())
                {
                    // No decal is placed on a player or on any direct child of a player.
                    if (!collisioninfo_.gameObject.transform.parent || !collisioninfo_.gameObject.transform.parent.gameObject.GetComponent<PlayerStateManager>())
                    {
                        ContactPoint tmp = collisioninfo_.contacts[0];
                        GameObject splat = (GameObject)Object.Instantiate(Splat);
                        splat.transform.position = tmp.point;
                        // The decal faces along the surface normal at the first contact point.
                        splat.transform.rotation = Quaternion.LookRotation(tmp.normal, transform.up);
                    }
                }

                if (OriginalSplat)
                {

                    for (int i = 0; i < 5; i++)
                    {
                        // The x and z components lie in −0.5 to 0.5 and y in 0 to 1, so pellets
                        // fly outward and upward at 3 times this vector and start 2 times it away
                        // from the contact.
                        Vector3 randomdir = new Vector3(Random.value - 0.5f, Random.value * 1.0f, Random.value - 0.5f);

                        ContactPoint tmp = collisioninfo_.contacts[0];
                        GameObject pellet = (GameObject)Object.Instantiate(SplatPellet);
                        pellet.rigidbody.velocity = 3.0f *  randomdir;
                        pellet.transform.position = tmp.point + randomdir * 2.0f;
                    }
                }
                else
                {
                    Object.Destroy(gameObject);
                }
            }
        }
    }
}
