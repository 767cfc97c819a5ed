using UnityEngine;

public class sfgiallo : MonoBehaviour
{
    public GameObject player;
    private SpriteRenderer spriteColor;
    private float r, g, b;
    // Start is called before the first frame update
    void Start()
    {
        this.spriteColor = GetComponent<SpriteRenderer>();
    }

    // Update is called once per frame
    void Update()
    {
                // Puts this sprite on the player position every frame, z included.
                transform.position = player.transform.position;
    }
}
