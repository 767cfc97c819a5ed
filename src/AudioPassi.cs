using Unity;
using UnityEngine;

/// <summary>
/// Keeps this object one unit nearer the camera than the player on z, following it every frame.
/// </summary>
public class AudioPassi : MonoBehaviour
{
    public GameObject player;
    Vector3 posizione;
    AudioListener audio;
    // Start is called before the first frame update
    void Start()
    {
        this.posizione = player.transform.position;
        audio = player.GetComponent<AudioListener>();
    }

    // Update is called once per frame
    void Update()
    {
        this.posizione = player.transform.position;
        // Offset of z minus one, so a player at z 0 puts this object at z -1.
        this.posizione = new Vector3(posizione.x, posizione.y, posizione.z-1);
        this.transform.position = posizione;
    }
}
