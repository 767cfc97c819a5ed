using UnityEngine;

public class Fumo : MonoBehaviour
{
    public Sprite vuoto, dash11, dash12, dash13, dash12giu, dash13giu, dash21, dash22, dash23;
    int framePassatiFumo;
    // Start is called before the first frame update
    void Start()
    {
        // Frame count when enabled; the elapsed-frame checks below are measured from here.
        framePassatiFumo = Time.frameCount;
    }

    // Update is called once per frame
    void Update()
    {
        Debug.Log("FUMOOOOOO");
        this.GetComponent<SpriteRenderer>().sprite = dash11;

        // The first check resets the counter whenever under 30 frames have passed, so the
        // difference is 0 at the later checks and dash12 is what remains set.
        if (Time.frameCount - framePassatiFumo < 30){
            this.GetComponent<SpriteRenderer>().sprite = vuoto;
            framePassatiFumo = Time.frameCount;
        }
        if (Time.frameCount - framePassatiFumo < 20){
            this.GetComponent<SpriteRenderer>().sprite = dash13;
        }
        if (Time.frameCount - framePassatiFumo < 10){
            this.GetComponent<SpriteRenderer>().sprite = dash12;
        }
    }
}
