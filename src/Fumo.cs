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

        // dash12 under 10 frames since the count started, dash13 under 20, vuoto under 30; at 30
        // the count starts over.
        if (Time.frameCount - framePassatiFumo < 30){
            this.GetComponent<SpriteRenderer>().sprite = vuoto;
        }
        else {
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
