using UnityEngine;

public class buio1 : MonoBehaviour
{
    public GameObject player;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Copies the player position every frame with no offset, z included.
        this.transform.position = player.transform.position;
    }
}
