using UnityEngine;

/// <summary>
/// Follows the player each frame, staying one unit back on z so the player stays in front of the
/// view.
/// </summary>
public class Camera : MonoBehaviour
{
    public GameObject player;
    Vector3 posizione;
    // Start is called before the first frame update
    void Start()
    {
        this.posizione = player.transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        this.posizione = player.transform.position;
        // Player at (3, 2, 0) gives a camera position of (3, 2, -1).
        this.posizione = new Vector3(posizione.x, posizione.y, posizione.z-1);
        this.transform.position = posizione;
    }
}
