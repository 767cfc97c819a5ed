using UnityEngine;

public class Ship : MonoBehaviour
{
    public Sprite shipOk, shipNonOk;
    public GameObject player;
    Player p;
    // Start is called before the first frame update
    void Start()
    {
        p = player.GetComponent<Player>();
    }

    // Update is called once per frame
    void Update()
    {
        // The branch below replaces this sprite in the same frame, so only the branch result is
        // drawn.
        this.GetComponent<SpriteRenderer>().sprite = shipOk;
        // Shows the repaired sprite once the player's item count reaches maxOggetti; with
        // maxOggetti 1, one item is enough.
        if (p.oggettiTrovati >= p.maxOggetti){
            this.GetComponent<SpriteRenderer>().sprite = shipOk;    
        }
        else{
            this.GetComponent<SpriteRenderer>().sprite = shipNonOk;
        }
    }
}
