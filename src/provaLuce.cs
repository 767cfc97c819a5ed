using UnityEngine;

public class provaLuce : MonoBehaviour
{
    public GameObject canvas;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // The keyboard key acts once per press, the joystick button while held; after the canvas
        // is destroyed, later Destroy calls are given a destroyed reference.
        if (Input.GetKeyDown(KeyCode.P) || Input.GetKey(KeyCode.Joystick1Button9)){
            Destroy(canvas);
        }
    }
}
