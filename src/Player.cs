/*
 * Moves the player body from keyboard and first-joystick input each frame. Held horizontal keys
 * push the Rigidbody2D's x velocity toward a cap, and W jumps only while touching ground. Space or
 * joystick button 0 spends one of a limited number of jetpack boosts, but only after a jetpack has
 * been picked up. The collision callbacks maintain the ground flag, jetpack ownership, the
 * collected-object count and the end flag, which Update and the boost code then read. Walking
 * sprites alternate between two foot poses, throttled by a frame delay, and each boost shows a
 * separate smoke object on the side opposite the push.
 */
using Unity;
using UnityEngine;

public class Player : MonoBehaviour
{
    /// <summary>
    /// Added to x velocity on every frame a horizontal key is held; velocitaY is added to y
    /// velocity once per jump press.
    /// </summary>
    public float velocitaX;
    public float velocitaY;
    /// <summary>
    /// Boost strengths used by jetpack(); diagonal boosts scale the x push by diagonale.
    /// </summary>
    public float forzaX = 5f;
    public float forzaY = 5f;
    /// <summary>
    /// The cap is checked before the step is added, so speed can pass it by up to one step: with
    /// max 5, velocitaX 2 and current x velocity 4, the result is 6.
    /// </summary>
    public float max;
    /// <summary>
    /// Set on every physics step spent touching a "Terreno" collider and cleared when leaving one.
    /// </summary>
    private bool terra;
    private bool fine;
    private bool trovatojetpack;
    /// <summary>
    /// Remaining boosts; each boost subtracts one, and boosts stop once it reaches 0.
    /// </summary>
    public int jetpackMax = 10;
    /// <summary>
    /// Ship compares this count against maxOggetti to pick its sprite.
    /// </summary>
    public int oggettiTrovati;
    public int maxOggetti = 1;
    /// <summary>
    /// Multiplies the x push and the existing y velocity on diagonal boosts.
    /// </summary>
    public float diagonale;
    int framePassati, framePassatiFumo; 
    /// <summary>
    /// A sprite step is accepted only when strictly more than this many frames have passed since
    /// framePassati: with frameDelay 5 and a last step at frame 100, the next comes at frame 106.
    /// </summary>
    public int frameDelay;
    AudioSource passo;
    /// <summary>
    /// Toggled on every accepted ground step, so the step sound plays on every second step.
    /// </summary>
    bool passoOk;
    public GameObject ship;
    /// <summary>
    /// The nj_ sprites are used while no jetpack is held and the j_ sprites after one is picked up.
    /// </summary>
    public Sprite nj_sx_sx, nj_sx_dx, nj_dx_sx, nj_dx_dx, nj_sx_n, nj_dx_n,
        j_sx_sx,j_sx_dx,j_dx_sx,j_dx_dx,j_sx_n,j_dx_n;
        public GameObject fumoSprite;
    public Sprite vuoto, dash11, dash12, dash13, dash12giu, dash13giu, dash21, dash22, dash23;

    /// <summary>
    /// Flipped on every frame a horizontal key is held or released, not only on accepted steps, so
    /// the pose shown depends on frame parity when the delay runs out.
    /// </summary>
    bool piedeSxAvanti;

    Rigidbody2D Rigidbody;

    // Start is called before the first frame update
    void Start()
    {
        // Sprites are later set through this reference's GetComponent, which reaches the
        // SpriteRenderer on the same GameObject.
        this.Rigidbody = GetComponent<Rigidbody2D>();
        this.Rigidbody.velocity = new Vector2(0.0f, 0.0f);
        passo = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        Debug.Log(Input.GetKey(KeyCode.Joystick1Button0));
        if (fine){
            Debug.Log("FINEEEEE");
        }

        // GetKeyDown is true only on the press frame, so one press spends at most one boost.
        if (Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.Joystick1Button0)){
            if (this.trovatojetpack && this.jetpackMax!=0){
                this.jetpackMax = jetpackMax-1;
                jetpack();
            }
        }

        Debug.Log(Input.GetKey(KeyCode.Joystick1Button9));
        // D is checked before A, so holding both moves right.
        if (Input.GetKey(KeyCode.D) || Input.GetAxis("Horizontal") > 0){
            if (this.Rigidbody.velocity.x < this.max){
                this.Rigidbody.velocity = new Vector2(this.Rigidbody.velocity.x + this.velocitaX, this.Rigidbody.velocity.y);
            }
            
            // Throttles the walk animation and step sound; velocity still changes every frame.
            if (Time.frameCount - framePassati > frameDelay){
                if (terra){
                    if (piedeSxAvanti == true && !trovatojetpack){
                        Rigidbody.GetComponent<SpriteRenderer>().sprite = nj_dx_dx;
                    }
                    else if (piedeSxAvanti == false && !trovatojetpack){
                        Rigidbody.GetComponent<SpriteRenderer>().sprite = nj_dx_sx;
                    }
                    else if (piedeSxAvanti == true && trovatojetpack){
                        Rigidbody.GetComponent<SpriteRenderer>().sprite = j_dx_dx;
                    }
                    else if (piedeSxAvanti == false && trovatojetpack){
                        Rigidbody.GetComponent<SpriteRenderer>().sprite = j_dx_sx;
                    }

                    if (passoOk){
                        passo.Play();
                        passoOk=false;
                    }
                    else{
                        passoOk = true;
                    }

                    // Only ground steps restart the delay here, so in the air the still sprite is
                    // set again on every frame.
                    framePassati = Time.frameCount;
                }
                else if (trovatojetpack){
                    Rigidbody.GetComponent<SpriteRenderer>().sprite = j_dx_n;
                }
                else {
                    Rigidbody.GetComponent<SpriteRenderer>().sprite = nj_dx_n;
                }
                
            }
            // Alternates the foot pose for the next accepted step.
            if (piedeSxAvanti){
                piedeSxAvanti = false;
            }
            else {
                piedeSxAvanti = true;
            }
        }
        else if (Input.GetKey(KeyCode.A) || Input.GetAxis("Horizontal") < 0){
            // Mirror of the right-hand branch, with the cap applied as -max.
            if (this.Rigidbody.velocity.x > -max){
                this.Rigidbody.velocity = new Vector2(this.Rigidbody.velocity.x + -this.velocitaX, this.Rigidbody.velocity.y);
            }
            
            if (Time.frameCount - framePassati > frameDelay){
                if (terra){
                    if (piedeSxAvanti == true && !trovatojetpack){
                        Rigidbody.GetComponent<SpriteRenderer>().sprite = nj_sx_dx;
                    }
                    else if (piedeSxAvanti == false && !trovatojetpack){
                        Rigidbody.GetComponent<SpriteRenderer>().sprite = nj_sx_sx;
                    }
                    else if (piedeSxAvanti == true && trovatojetpack){
                        Rigidbody.GetComponent<SpriteRenderer>().sprite = j_sx_dx;
                    }
                    else if (piedeSxAvanti == false && trovatojetpack){
                        Rigidbody.GetComponent<SpriteRenderer>().sprite = j_sx_sx;
                    }

                    if (passoOk){
                        passo.Play();
                        passoOk = false;
                    }
                    else{
                        passoOk = true;
                    }

                    framePassati = Time.frameCount;
                }
                else if (trovatojetpack){
                    Rigidbody.GetComponent<SpriteRenderer>().sprite = j_sx_n;
                }
                else {
                    Rigidbody.GetComponent<SpriteRenderer>().sprite = nj_sx_n;
                }
                // Restarts the delay after both ground and air steps in this branch.
                framePassati = Time.frameCount;
            }
            if (piedeSxAvanti){
                piedeSxAvanti = false;
            }
            else {
                piedeSxAvanti = true;
            }
        }
        
        // Runs on the frame A or D is released; it then stops the body on both axes.
        if (Input.GetKeyUp(KeyCode.A)||Input.GetKeyUp(KeyCode.D)){
            Rigidbody.velocity = new Vector2(0.0f, 0.0f);
            // On release the still pose faces left or right according to the foot flag.
            if (Time.frameCount - framePassati > frameDelay){
                if (terra){
                    if (piedeSxAvanti == true && !trovatojetpack){
                        Rigidbody.GetComponent<SpriteRenderer>().sprite = nj_sx_n;
                    }
                    else if (piedeSxAvanti == false && !trovatojetpack){
                        Rigidbody.GetComponent<SpriteRenderer>().sprite = nj_dx_n;
                    }
                    else if (piedeSxAvanti == true && trovatojetpack){
                        Rigidbody.GetComponent<SpriteRenderer>().sprite = j_sx_n;
                    }
                    else if (piedeSxAvanti == false && trovatojetpack){
                        Rigidbody.GetComponent<SpriteRenderer>().sprite = j_dx_n;
                    }

                    if (passoOk){
                        passo.Play();
                        passoOk=false;
                    }
                    else{
                        passoOk = true;
                    }

                    framePassati = Time.frameCount;
                }
                else if (trovatojetpack){
                    Rigidbody.GetComponent<SpriteRenderer>().sprite = j_dx_n;
                }
                else {
                    Rigidbody.GetComponent<SpriteRenderer>().sprite = nj_dx_n;
                }
                framePassati = Time.frameCount;
            }
            if (piedeSxAvanti){
                piedeSxAvanti = false;
            }
            else {
                piedeSxAvanti = true;
            }
        }

        // Jumping needs ground contact; velocitaY is added to the current y velocity rather than
        // replacing it.
        if (terra){
            if (Input.GetKeyDown(KeyCode.W) || Input.GetKeyDown(KeyCode.Joystick1Button1)){
                this.Rigidbody.velocity = new Vector2(this.Rigidbody.velocity.x, this.Rigidbody.velocity.y + this.velocitaY);
            }
            
        }
    }


    void OnCollisionStay2D(Collision2D collision){
        // The tag is compared exactly, so any other tag leaves terra unchanged.
        if (collision.gameObject.tag=="Terreno"){
            this.terra = true;
        }
    }
    void OnCollisionExit2D(Collision2D collision){
        // Leaving any ground collider clears the flag, even while another one is still touched,
        // until the next stay callback sets it again.
        if (collision.gameObject.tag=="Terreno"){
            this.terra = false;
        }
    }
    void OnCollisionEnter2D(Collision2D collision){
        if (collision.gameObject.tag=="Jetpack"){
            // The pickup object is removed and the jetpack stays owned for the rest of the
            // object's life.
            Destroy(collision.gameObject);
            trovatojetpack = true;
        }
        else if (collision.gameObject.tag=="Oggetto"){
            Destroy(collision.gameObject);
            // Each collected object is removed and counted once per contact start.
            oggettiTrovati++;
        }
        else if (collision.gameObject.tag=="Fine"){
            // The flag is only logged by Update.
            fine = true;
        }
    }

    /// <summary>
    /// Picks one push from the held input and applies it on top of the current velocity. The
    /// diagonal cases come first so that, for example, W with A does not fall through to plain W.
    /// With forzaX 5, forzaY 5, diagonale 0.7 and velocity (1, 2), W with D gives (1 + 3.5, 2 × 0.7
    /// + 5) = (4.5, 6.4). If no direction is held, nothing changes, yet the boost is already spent.
    /// </summary>
    void jetpack(){
                
        // On the joystick the up-diagonals key off button 0's press, which is still true this
        // frame because Update calls this from that press.
        if ((Input.GetKey(KeyCode.W)&&Input.GetKey(KeyCode.A)) || (Input.GetKeyDown(KeyCode.Joystick1Button0) && Input.GetAxis("Horizontal")<0)){
            Rigidbody.velocity = new Vector2(Rigidbody.velocity.x - forzaX*diagonale, Rigidbody.velocity.y*diagonale + forzaY);
            // The code passed to dash picks a smoke spot opposite the push: an up-left push puts
            // the smoke at x+1, y-1.
            dash(6);
        }
        else if ((Input.GetKey(KeyCode.W)&&Input.GetKey(KeyCode.D))|| (Input.GetKeyDown(KeyCode.Joystick1Button0) && Input.GetAxis("Horizontal")>0)){
            Rigidbody.velocity = new Vector2(Rigidbody.velocity.x + forzaX*diagonale, Rigidbody.velocity.y*diagonale + forzaY);
            dash(4);
        }
        else if ((Input.GetKey(KeyCode.S)&&Input.GetKey(KeyCode.D))||(Input.GetAxis("Vertical")<0 && Input.GetAxis("Horizontal")>0)){
            Rigidbody.velocity = new Vector2(Rigidbody.velocity.x + forzaX*diagonale, Rigidbody.velocity.y*diagonale - forzaY);
            dash(8);
        }
        else if ((Input.GetKey(KeyCode.S)&&Input.GetKey(KeyCode.A))||(Input.GetAxis("Vertical")<0 && Input.GetAxis("Horizontal")<0)){
            Rigidbody.velocity = new Vector2(Rigidbody.velocity.x - forzaX*diagonale, Rigidbody.velocity.y*diagonale - forzaY);
            dash(2);
        }
        else if (Input.GetKey(KeyCode.W)||Input.GetAxis("Vertical")>0){
            Rigidbody.velocity = new Vector2(Rigidbody.velocity.x, Rigidbody.velocity.y + forzaY);
            dash(1);
        }
        else if (Input.GetKey(KeyCode.A)||Input.GetAxis("Horizontal")<0){
            Rigidbody.velocity = new Vector2(Rigidbody.velocity.x - forzaX, Rigidbody.velocity.y);
            dash(3);
        }
        else if (Input.GetKey(KeyCode.S)||Input.GetAxis("Vertical")<0){
            Rigidbody.velocity = new Vector2(Rigidbody.velocity.x, Rigidbody.velocity.y - forzaY);
            dash(5);
        }
        else if (Input.GetKey(KeyCode.D)||Input.GetAxis("Horizontal")>0){
            Rigidbody.velocity = new Vector2(Rigidbody.velocity.x + forzaX, Rigidbody.velocity.y);
            dash(7);
        }

    }
    
    /// <summary>
    /// Activates the smoke object and places it next to the player, behind the boost of direction
    /// code 1 to 8; codes outside that range only activate it.
    /// </summary>
    void dash(int direzione){
        // The smoke is activated before moving it, and it is never deactivated here.
        fumoSprite.SetActive(true);
        switch(direzione)
        {
            case 1:
                // Case 1 keeps whatever sprite the smoke last had.
                fumoSprite.transform.position = new Vector3(this.transform.position.x, this.transform.position.y-1, this.transform.position.z);
                break;

            case 2:
                // Diagonal cases use dash21 and straight cases use dash11.
                fumoSprite.transform.position = new Vector3(this.transform.position.x+1, this.transform.position.y+1, this.transform.position.z);
                fumoSprite.GetComponent<SpriteRenderer>().sprite = dash21;
                break;

            case 3:
                fumoSprite.transform.position = new Vector3(this.transform.position.x+1, this.transform.position.y, this.transform.position.z);
                fumoSprite.GetComponent<SpriteRenderer>().sprite = dash11;
                break;

            case 4:
                fumoSprite.transform.position = new Vector3(this.transform.position.x-1, this.transform.position.y-1, this.transform.position.z);
                fumoSprite.GetComponent<SpriteRenderer>().sprite = dash21;
                break;

            case 5:
                fumoSprite.transform.position = new Vector3(this.transform.position.x, this.transform.position.y+1, this.transform.position.z);
                fumoSprite.GetComponent<SpriteRenderer>().sprite = dash11;
                break;

            case 6:
                fumoSprite.transform.position = new Vector3(this.transform.position.x+1, this.transform.position.y-1, this.transform.position.z);
                fumoSprite.GetComponent<SpriteRenderer>().sprite = dash21;
                break;

            case 7:
                fumoSprite.transform.position = new Vector3(this.transform.position.x-1, this.transform.position.y, this.transform.position.z);
                fumoSprite.GetComponent<SpriteRenderer>().sprite = dash11;
                break;

            case 8:
                fumoSprite.transform.position = new Vector3(this.transform.position.x-1, this.transform.position.y+1, this.transform.position.z);
                fumoSprite.GetComponent<SpriteRenderer>().sprite = dash21;
                break;

        }
    }
}
