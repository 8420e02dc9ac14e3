/*
 * Drives one controllable character. While CanBePlayed is true, Update reads keyboard and mouse
 * input each frame, moves the transform directly, turns the body toward the travel direction, and
 * sets the integer Anim parameter on both the character's animator and the main camera's animator.
 * Jumping needs three flags together: canJump, which landing triggers restore; BigAllowToJump,
 * which DontJump triggers clear; and jumpAgain, which the jumpBugFixer coroutine re-arms.
 * SwitchStatus toggles the character between playable and sleeping. The trigger callbacks can swap
 * this object for another prefab, replace it with a dead body on Spikes, or reload the level on
 * Finish.
 */
using UnityEngine;
using System.Collections;
using UnityStandardAssets.ImageEffects;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PlayerMove : MonoBehaviour {
    /// <summary>
    /// Speed in units per second for every direct transform move; each movement branch multiplies
    /// it by Time.deltaTime.
    /// </summary>
    public float MoveSpeed;
    /// <summary>
    /// When false, Update skips all input handling and only eases the rotation toward 0 degrees.
    /// SwitchStatus flips it, and OnTriggerStay plus the SuperPlayer and SuperFocus pickups check
    /// it.
    /// </summary>
    public bool CanBePlayed = true;
    /// <summary>
    /// Cleared when a jump starts and again by jumpBugFixer. Entering a Button, Ground, Player,
    /// PlayerToKill, Feder or UpPicker trigger sets it back to true, and so does leaving a
    /// DontJump2 trigger.
    /// </summary>
    public bool canJump = true;
    /// <summary>
    /// False only while the character is inside a DontJump trigger; OnTriggerEnter clears it and
    /// OnTriggerExit restores it.
    /// </summary>
    public bool BigAllowToJump = true;
    /// <summary>
    /// Sets the sign of the jump force: 780 along transform.up when true, -380 when false.
    /// </summary>
    public bool normalGravity = true;
    /// <summary>
    /// Click x and player x from the last raycast hit. They persist between frames, so mouse
    /// steering keeps using them on frames where the raycast misses.
    /// </summary>
    private float clickXPos;
    private float PlayerXPos;
    private Rigidbody rb;
    /// <summary>
    /// Blocks a new jump until jumpBugFixer re-arms it 0.3 s after the previous jump started.
    /// </summary>
    private bool jumpAgain = true;

    public Animator animator;
    public GameObject deadPlayer;
    /// <summary>
    /// True while moving or facing along x and false for z moves and most idle poses. OnTriggerStay
    /// uses it to choose which axis to freeze on touched rigidbodies.
    /// </summary>
    public bool movingNormal = true;
    /// <summary>
    /// Shared pool for the run, jump and landing sounds. Indices come from Random.Range(0, Length),
    /// whose integer upper bound is exclusive, so they stay in 0..Length-1; an empty array makes
    /// the indexing throw.
    /// </summary>
    public AudioClip[] runningClipsNormal;
    public AudioSource audioRun;
    public AudioSource audioJump;
    public AudioSource audioFeder;
    public GameObject sleeping;
    /// <summary>
    /// With are3 set, SwitchStatus cycles ReihenfolgeBei3 through 1, 2 and 0, and the character is
    /// playable only when it reaches 0.
    /// </summary>
    public bool are3;
    public int ReihenfolgeBei3 = 0;
    /// <summary>
    /// The main camera's Animator, cached in Start. Its Anim parameter mirrors the movement state,
    /// and OnTriggerStay reads it back.
    /// </summary>
    private Animator CamAnim;

    public GameObject SuperPlayer;
    public GameObject SuperFocus;
    public bool isSuperDude;
    public GameObject superSphere;
    public GameObject superSphere2;
    /// <summary>
    /// Viewport position of the previous left click. A new click at the same position activates
    /// superSphere.
    /// </summary>
    private Vector3 oldclick;
    public bool isExtraGamemode;
    public bool hasFocus;
    public bool canMove4Directions;
    public GameObject DirectionGuy;
    public LayerMask mask;
    private float clickXDistance, clickZOffset;

    /// <summary>
    /// When true, the ±8 wrap-around at the sides is turned off.
    /// </summary>
    public bool dontUsePortal;
    public GameObject portalEffect;

    public bool canShoot;
    public GameObject bulletToShoot;

    /// <summary>
    /// Resets the Jump parameter to 0 after 0.3 s, so the -1 set at jump start acts only as a short
    /// pulse.
    /// </summary>
    IEnumerator waitAndChange()
    {
        yield return new WaitForSeconds(0.3f);
        animator.SetInteger("Jump", 0);
    }
    /// <summary>
    /// Runs 0.3 s after a jump starts. It forces canJump to false, so a landing trigger entered
    /// during that window does not leave jumping enabled, and it re-arms jumpAgain. The next jump
    /// then needs a fresh landing in OnTriggerEnter.
    /// </summary>
    IEnumerator jumpBugFixer()
    {
        yield return new WaitForSeconds(0.3f);
        canJump = false;
        jumpAgain = true;
    }
    /// <summary>
    /// Turns on the main camera's Fisheye effect, caches the components Start needs, and applies
    /// the start-up pushes for the super and focus variants.
    /// </summary>
    void Start()
    {
        // Objects tagged PlayerToKill skip this initial random clip choice for the jump source.
        if (gameObject.tag != "PlayerToKill")
        {
            audioJump.clip = runningClipsNormal[Random.Range(0, runningClipsNormal.Length)];
        }
        Camera.main.gameObject.GetComponent<Fisheye>().enabled = true;
        Camera.main.GetComponent<Fisheye>().strengthX = 0.8f;
        Camera.main.GetComponent<Fisheye>().strengthY = 0.8f;
        CamAnim = Camera.main.GetComponent<Animator>();

        // Physics.gravity is global, so this sets the downward pull for every rigidbody in the
        // scene.
        Physics.gravity = new Vector3(0, -9.81f, 0);


        rb = GetComponent<Rigidbody>();

        // A character that starts unplayable shows its sleeping indicator straight away.
        if (!CanBePlayed)
        {
            sleeping.SetActive(true);
        }
        // A super character outside the extra game mode notifies the canvas script, gets an upward
        // push of 720, and starts the run sound if it is not already playing.
        if (isSuperDude && !isExtraGamemode)
        {
            GameObject.FindGameObjectWithTag("Canvas").GetComponent<CanvasScriptMine>().SwitchplayerStatusCanChange();
            rb.AddForce(transform.up * 720);
            if (!audioRun.isPlaying)
            {
                audioRun.clip = runningClipsNormal[Random.Range(0, runningClipsNormal.Length)];
                audioRun.Play();
            }
        }
        // The focus variant does the same and also sets the orthographic camera size to 10. If
        // isSuperDude is set outside extra mode as well, both blocks run, giving two canvas calls
        // and two pushes.
        if (hasFocus)
        {
            GameObject.FindGameObjectWithTag("Canvas").GetComponent<CanvasScriptMine>().SwitchplayerStatusCanChange();
            rb.AddForce(transform.up * 720);

            if (!audioRun.isPlaying)
            {
                audioRun.clip = runningClipsNormal[Random.Range(0, runningClipsNormal.Length)];
                audioRun.Play();
            }
            Camera.main.orthographicSize = 10;
        }
    }



    /// <summary>
    /// Sphere growth runs every frame, whether or not the character is playable. All other input is
    /// read only while playable and while the pointer is not over a UI element, which keeps clicks
    /// on UI from steering or jumping.
    /// </summary>
    void Update()
    {
        // F10 loads the scene at the next build index.
        if (Input.GetKeyDown(KeyCode.F10))
        {
            Application.LoadLevel(Application.loadedLevel + 1);
        }
        if (isSuperDude)
        {
            if (!hasFocus)
            {
                // Without focus, an inactive superSphere grows by 0.75 units per second on each
                // axis (0.5 × 1.5) until its x scale reaches 15. The check runs before the
                // increment, so the scale can slightly exceed 15. In extra mode superSphere2 grows
                // at the same rate.
                if (superSphere.transform.localScale.x < 15f && !superSphere.activeInHierarchy)
                {
                    superSphere.transform.localScale += new Vector3(0.5f, 0.5f, 0.5f) * 1.5f * Time.deltaTime;
                    if (isExtraGamemode == true)
                    {

                        superSphere2.transform.localScale += new Vector3(0.5f, 0.5f, 0.5f) * 1.5f * Time.deltaTime;
                    }
                }
            }
            if (hasFocus)
            {
                // With focus the cap is 25 and the rate is 0.7 per second (0.5 × 1.4).
                // superSphere2 grows here with no extra-mode check.
                if (superSphere.transform.localScale.x < 25f && !superSphere.activeInHierarchy)
                {
                    superSphere.transform.localScale += new Vector3(0.5f, 0.5f, 0.5f) * 1.4f * Time.deltaTime;
                    superSphere2.transform.localScale += new Vector3(0.5f, 0.5f, 0.5f) * 1.4f * Time.deltaTime;

                }
            }
        }
        if (CanBePlayed && !EventSystem.current.IsPointerOverGameObject())
        {
            // Holding q turns the character toward 180 degrees and fires only on the frame q goes
            // down, with direction 0. e does the same with direction 1, facing 0 degrees. If both
            // are held, q wins.
            if (canShoot && Input.GetKey("q"))
            {
                if (Input.GetKeyDown("q"))
                {
                    GameObject Bullet = Instantiate(bulletToShoot, transform.position, transform.rotation) as GameObject;
                    Bullet.GetComponent<ChangeTagAfter>().direction = 0;
                    Bullet.GetComponent<ChangeTagAfter>().whoShotIt = gameObject;
                }
                gameObject.transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(0, 180, 0), 15 * Time.deltaTime);
            }
            else if (canShoot && Input.GetKey("e"))
            { 
                if (Input.GetKeyDown("e"))
                {
                    GameObject Bullet = Instantiate(bulletToShoot, transform.position, transform.rotation) as GameObject;
                    Bullet.GetComponent<ChangeTagAfter>().direction = 1;
                    Bullet.GetComponent<ChangeTagAfter>().whoShotIt = gameObject;
                }
                gameObject.transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(0, 0, 0), 15 * Time.deltaTime);
            }
            // Wrap-around: crossing x = ±8 teleports the character to the opposite edge and spawns
            // portalEffect. With focus the edges are ±14, with no portal effect and no
            // dontUsePortal check.
            if (!hasFocus)
            {
                if (transform.position.x < -8 && !dontUsePortal)
                {
                    Instantiate(portalEffect, transform.position, transform.rotation);
                    transform.localPosition = new Vector3(8, transform.position.y, transform.position.z);
                }
                else if (transform.position.x > 8 && !dontUsePortal)
                {
                    Instantiate(portalEffect, transform.position, transform.rotation);
                    transform.localPosition = new Vector3(-8, transform.position.y, transform.position.z);
                }
                // Caps upward speed at 5.8 while keeping the x and z velocity, so no push can make
                // the character rise faster than that.
                if (rb.velocity.y > 5.8f)
                {
                    rb.velocity = new Vector3(rb.velocity.x, 5.8f, rb.velocity.z);
                }
            }
            else
            {
                if (transform.position.x < -14)
                {
                    transform.localPosition = new Vector3(14, transform.position.y, transform.position.z);
                }
                else if (transform.position.x > 14)
                {
                    transform.localPosition = new Vector3(-14, transform.position.y, transform.position.z);
                }
                if (rb.velocity.y > 5.8f)
                {
                    rb.velocity = new Vector3(rb.velocity.x, 5.8f, rb.velocity.z);
                }
            }
            // A jump starts on right click, on Space, or on w when w is not used for z movement.
            // canJump, BigAllowToJump and jumpAgain must all be true.
            if (Input.GetMouseButtonDown(1) || Input.GetKeyDown(KeyCode.Space) || (Input.GetKeyDown("w") && !canMove4Directions))
            {
                if (canJump == true && BigAllowToJump == true && jumpAgain)
                {
                    animator.SetInteger("Jump", -1);
                    StartCoroutine(waitAndChange());
                    // With normalGravity off, the force is -380 along transform.up, pushing the
                    // opposite way.
                    if (normalGravity)
                    {
                        rb.AddForce(transform.up * 780);
                    }
                    else
                    {
                        rb.AddForce(transform.up * -380);
                    }
                    // Clearing both flags stops repeated presses. jumpAgain returns after 0.3 s,
                    // but canJump returns only on a later landing trigger.
                    canJump = false;
                    jumpAgain = false;

                    audioJump.pitch = Random.Range(0.9f, 1.1f);
                    audioJump.clip = runningClipsNormal[Random.Range(0, runningClipsNormal.Length)];
                    audioJump.Play();
                    StartCoroutine(jumpBugFixer());
                }
            }

            // Left click stores its viewport position. A second click at the same position
            // activates superSphere, makes the character unplayable and, in extra mode, hides
            // superSphere2.
            if (Input.GetMouseButtonDown(0))
            {
                Vector3 NewClick = (Camera.main.ScreenToViewportPoint(Input.mousePosition));
                // Unity's Vector3 == allows tiny differences, so in practice the mouse must not
                // move between the two clicks.
                if (oldclick == NewClick && superSphere != null)
                {
                    superSphere.SetActive(true);
                    CanBePlayed = false;
                    if (isExtraGamemode)
                    {
                        superSphere2.SetActive(false);
                    }
                }
                oldclick = NewClick;
            }
            // Keyboard movement: d or a alone moves along x. In four-direction mode, w or s alone
            // moves along z. Holding both keys of a pair skips that pair and falls through to the
            // later branches.
            if (Input.GetKey("a") == false && Input.GetKey("d") == true)
            {
                transform.position += Vector3.right * Time.deltaTime * MoveSpeed;
                animator.SetInteger("Anim", 1);
                gameObject.transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(0, 0, 0), 15 * Time.deltaTime);
                movingNormal = true;
                CamAnim.SetInteger("Anim", 1);

                // The run sound starts only while grounded (canJump) and not already playing;
                // every movement branch below uses the same check.
                if (!audioRun.isPlaying && canJump)
                {
                    audioRun.clip = runningClipsNormal[Random.Range(0, runningClipsNormal.Length)];
                    audioRun.Play();
                }
            }
            else if (Input.GetKey("a") == true && Input.GetKey("d") == false)
            {
                transform.position += Vector3.left * Time.deltaTime * MoveSpeed;
                animator.SetInteger("Anim", 1);
                gameObject.transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(0, 180, 0), 15 * Time.deltaTime);
                movingNormal = true;
                CamAnim.SetInteger("Anim", 1);

                if (!audioRun.isPlaying && canJump)
                {
                    audioRun.clip = runningClipsNormal[Random.Range(0, runningClipsNormal.Length)];
                    audioRun.Play();
                }
            }
            else if (canMove4Directions && Input.GetKey("s") == false && Input.GetKey("w") == true)
            {
                transform.position += Vector3.forward * Time.deltaTime * MoveSpeed;
                animator.SetInteger("Anim", 1);
                gameObject.transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(0, -90, 0), 15 * Time.deltaTime);
                movingNormal = false;
                CamAnim.SetInteger("Anim", 1);

                if (!audioRun.isPlaying && canJump)
                {
                    audioRun.clip = runningClipsNormal[Random.Range(0, runningClipsNormal.Length)];
                    audioRun.Play();
                }
            }
            else if (canMove4Directions && Input.GetKey("s") == true && Input.GetKey("w") == false)
            {
                transform.position += Vector3.back * Time.deltaTime * MoveSpeed;
                animator.SetInteger("Anim", 1);
                gameObject.transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(0, 90, 0), 15 * Time.deltaTime);
                movingNormal = false;
                CamAnim.SetInteger("Anim", 1);

                if (!audioRun.isPlaying && canJump)
                {
                    audioRun.clip = runningClipsNormal[Random.Range(0, runningClipsNormal.Length)];
                    audioRun.Play();
                }
            }
            else if (Input.GetMouseButton(0))
            {
                if (canMove4Directions)
                {
                    // In four-direction mode the ray hits only layers in mask, up to 100 units
                    // away.
                    Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                    RaycastHit hit;
                    // If the ray misses, clickXDistance and clickZOffset keep their values from
                    // the last hit, so the character keeps heading to the last clicked point.
                    if (Physics.Raycast(ray, out hit, 100, mask))
                    {
                        PlayerXPos = gameObject.transform.position.x;
                        clickXPos = hit.point.x;
                        // clickXDistance is the absolute x distance to the click, and
                        // clickZOffset is player z minus click z. A click within 0.2 in x and more
                        // than 0.2 beyond the player in z moves the character forward.
                        clickXDistance = (PlayerXPos - clickXPos);
                        if (clickXDistance < 0)
                        {
                            clickXDistance = clickXDistance * -1;
                        }
                        clickZOffset = (gameObject.transform.position.z) - hit.point.z;
                    }

                    // The z tests come before the x tests, so a click within 0.2 in x always gives
                    // forward, backward or idle, never a sideways move.
                    if (clickXDistance < 0.2f && clickZOffset < -0.2)
                    {
                        transform.position += Vector3.forward * Time.deltaTime * MoveSpeed;
                        animator.SetInteger("Anim", 1);
                        gameObject.transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(0, -90, 0), 15 * Time.deltaTime);
                        movingNormal = false;
                        CamAnim.SetInteger("Anim", 1);

                        if (!audioRun.isPlaying && canJump)
                        {
                            audioRun.clip = runningClipsNormal[Random.Range(0, runningClipsNormal.Length)];
                            audioRun.Play();
                        }
                    }
                    else if (clickXDistance < 0.2f && clickZOffset > 0.2)
                    {
                        transform.position += Vector3.back * Time.deltaTime * MoveSpeed;
                        animator.SetInteger("Anim", 1);
                        gameObject.transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(0, 90, 0), 15 * Time.deltaTime);
                        movingNormal = false;
                        CamAnim.SetInteger("Anim", 1);

                        if (!audioRun.isPlaying && canJump)
                        {
                            audioRun.clip = runningClipsNormal[Random.Range(0, runningClipsNormal.Length)];
                            audioRun.Play();
                        }
                    }
                    else
                    if (clickXPos - 0.2 > PlayerXPos)
                    {
                        transform.position += Vector3.right * Time.deltaTime * MoveSpeed;
                        animator.SetInteger("Anim", 1);
                        gameObject.transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(0, 0, 0), 15 * Time.deltaTime);
                        movingNormal = true;
                        CamAnim.SetInteger("Anim", 1);

                        if (!audioRun.isPlaying && canJump)
                        {
                            audioRun.clip = runningClipsNormal[Random.Range(0, runningClipsNormal.Length)];
                            audioRun.Play();
                        }
                    }
                    else if (clickXPos + 0.2 < PlayerXPos)
                    {
                        transform.position += Vector3.left * Time.deltaTime * MoveSpeed;
                        animator.SetInteger("Anim", 1);
                        gameObject.transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(0, 180, 0), 15 * Time.deltaTime);
                        movingNormal = true;
                        CamAnim.SetInteger("Anim", 1);

                        if (!audioRun.isPlaying && canJump)
                        {
                            audioRun.clip = runningClipsNormal[Random.Range(0, runningClipsNormal.Length)];
                            audioRun.Play();
                        }
                    }
                    else
                {
                        animator.SetInteger("Anim", 2);
                        gameObject.transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(0, 90, 0), 15 * Time.deltaTime);
                        movingNormal = false;
                        CamAnim.SetInteger("Anim", 0);
                    }
                }
                else
                {
                    // Two-direction steering raycasts against all layers. As with the other
                    // branch, a miss keeps the previous clickXPos and PlayerXPos.
                    Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                    RaycastHit hit;
                    if (Physics.Raycast(ray, out hit, 100))
                    {
                        clickXPos = hit.point.x;
                        PlayerXPos = gameObject.transform.position.x;
                    }

                    // The dead zone here is 0.7. With the player at x = 0, a click at 0.5 stays
                    // idle and a click at 0.8 moves right.
                    if (clickXPos - 0.7 > PlayerXPos)
                    {
                        transform.position += Vector3.right * Time.deltaTime * MoveSpeed;
                        animator.SetInteger("Anim", 1);
                        gameObject.transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(0, 0, 0), 15 * Time.deltaTime);
                        movingNormal = true;
                        CamAnim.SetInteger("Anim", 1);

                        if (!audioRun.isPlaying && canJump)
                        {
                            audioRun.clip = runningClipsNormal[Random.Range(0, runningClipsNormal.Length)];
                            audioRun.Play();
                        }
                    }
                    else if (clickXPos + 0.7 < PlayerXPos)
                    {
                        transform.position += Vector3.left * Time.deltaTime * MoveSpeed;
                        animator.SetInteger("Anim", 1);
                        gameObject.transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(0, 180, 0), 15 * Time.deltaTime);
                        movingNormal = true;
                        CamAnim.SetInteger("Anim", 1);

                        if (!audioRun.isPlaying && canJump)
                        {
                            audioRun.clip = runningClipsNormal[Random.Range(0, runningClipsNormal.Length)];
                            audioRun.Play();
                        }
                    }
                    else
                    {
                        if (GetComponent<Rigidbody>().velocity.z > 0.1)
                        {
                            if (GetComponent<Rigidbody>().velocity.x > 0.1)
                            {
                                animator.SetInteger("Anim", 2);
                                gameObject.transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(0, 90, 0), 15 * Time.deltaTime);
                                movingNormal = false;
                                CamAnim.SetInteger("Anim", 0);
                            }
                            else
                            {
                                animator.SetInteger("Anim", 0);
                                gameObject.transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(0, 90, 0), 15 * Time.deltaTime);
                                movingNormal = false;
                                CamAnim.SetInteger("Anim", 0);
                            }
                        }
                        else
                        {
                            animator.SetInteger("Anim", 0);
                            gameObject.transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(0, 90, 0), 15 * Time.deltaTime);
                            movingNormal = false;
                            CamAnim.SetInteger("Anim", 0);
                        }
                    }
                }
            }
            else if (Input.GetKeyDown("w") == true || Input.GetKeyDown("s") == true || Input.GetKeyDown("a") == true || Input.GetKeyDown("d") == true)
            {
                animator.SetInteger("Anim", 2);
                gameObject.transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(0, 90, 0), 15 * Time.deltaTime);
                movingNormal = false;
                CamAnim.SetInteger("Anim", 2);
            }
            else
            {
                animator.SetInteger("Anim", 0);
                gameObject.transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(0, 90, 0), 15 * Time.deltaTime);
                movingNormal = false;
                CamAnim.SetInteger("Anim", 0);

            }
        }
        else
        {
            // While unplayable, the character eases back to 0 degrees unless q or e is held; no
            // bullets are fired in this state.
            if (!Input.GetKey("q") && !Input.GetKey("e"))
            {
                animator.SetInteger("Anim", 0);
                gameObject.transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(0, 0, 0), 15 * Time.deltaTime);
                movingNormal = true;
            }
        }
    }
    /// <summary>
    /// Activating superSphere also stops its growth in Update and makes OnTriggerEnter skip all its
    /// checks.
    /// </summary>
    public void SuperPower()
    {
        superSphere.SetActive(true);
    }
    /// <summary>
    /// Without are3, each call flips the character between playable and sleeping. With are3, the
    /// counter goes 1, 2, 0, so starting from 0 the calls give sleep, sleep, play. Every branch
    /// also resets Anim to 0 and takes one slerp step toward 90 degrees.
    /// </summary>
    public void SwitchStatus()
    {
        if (are3 == false)
        {
            if (CanBePlayed == true)
            {
                animator.SetInteger("Anim", 0);
                gameObject.transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(0, 90, 0), 15 * Time.deltaTime);
                movingNormal = true;
                sleeping.SetActive(true);
                CanBePlayed = false;
            }
            else
            {
                animator.SetInteger("Anim", 0);
                gameObject.transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(0, 90, 0), 15 * Time.deltaTime);
                movingNormal = true;
                sleeping.SetActive(false);
                CanBePlayed = true;
            }
        }
        else
        {
            ReihenfolgeBei3++;
            if (ReihenfolgeBei3 > 2)
            {
                ReihenfolgeBei3 = 0;
            }
            if (ReihenfolgeBei3 == 0)
            {
                animator.SetInteger("Anim", 0);
                gameObject.transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(0, 90, 0), 15 * Time.deltaTime);
                movingNormal = true;
                sleeping.SetActive(false);
                CanBePlayed = true;
            }
            else
            {
                animator.SetInteger("Anim", 0);
                gameObject.transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(0, 90, 0), 15 * Time.deltaTime);
                movingNormal = true;
                sleeping.SetActive(true);
                CanBePlayed = false;
            }
        }
    }
    void OnTriggerStay(Collider other)
    {
        // Runs every physics step while the character is inside a trigger, and only while
        // playable.
        if (CanBePlayed == true)
        {
            // Inside DontJump2, jumping is blocked while the camera's Anim is 1, which the moving
            // branches set, and allowed otherwise. OnTriggerExit restores canJump when the
            // character leaves.
            if (other.tag == "DontJump2")
            {
                if (CamAnim.GetInteger("Anim") == 1)
                {
                    canJump = false;
                }
                else
                {
                    canJump = true;
                }
            }
            // In four-direction mode, a touched rigidbody with one of these tags ends each step
            // frozen on Z when movingNormal is true and on X otherwise, always combined with
            // FreezeRotation.
            if (other.gameObject.tag == "Brocken" || other.gameObject.tag == "Player" || other.gameObject.tag == "PlayerToKill" || other.gameObject.tag == "UpPicker")
            {
                if (canMove4Directions)
                {
                    if (other.gameObject.GetComponent<Rigidbody>())
                    {
                        if (other.gameObject.tag == "UpPicker")
                        {
                            if (movingNormal)
                            {
                                other.gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ;
                            }
                            else
                            {
                                other.gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionX;
                            }
                        }
                        if (movingNormal)
                        {
                            other.gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
                        }
                        else
                        {
                            other.gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezeRotation;
                        }
                    }
                }
            }
        }
    }
    void OnTriggerEnter(Collider other)
    {
        // All checks are skipped while superSphere is active; a null superSphere counts as
        // inactive.
        if (superSphere == null || !superSphere.activeInHierarchy)
        {
            if (other.gameObject.tag == "Feder" && !audioFeder.isPlaying)
            {
                audioFeder.pitch = Random.Range(0.9f, 1.2f);
                audioFeder.Play();
            }
            // Pickups replace this object: the pickup is destroyed and a prefab spawns at this
            // object's position and rotation, then this object is destroyed. Destroy takes effect
            // at the end of the frame, so the remaining checks in this call still run.
            if (other.gameObject.tag == "4Directions" && canMove4Directions == false)
            {
                Destroy(other.gameObject);
                Instantiate(DirectionGuy, gameObject.transform.position, gameObject.transform.rotation);
                Destroy(gameObject);
            }
            if (other.gameObject.tag == "SuperPlayer" && CanBePlayed == true)
            {
                Destroy(other.gameObject);
                Instantiate(SuperPlayer, gameObject.transform.position, gameObject.transform.rotation);
                Destroy(gameObject);
            }
            if (other.gameObject.tag == "SuperFocus" && CanBePlayed == true)
            {
                Destroy(other.gameObject);
                Instantiate(SuperFocus, gameObject.transform.position, gameObject.transform.rotation);
                Destroy(gameObject);
            }
            if (other.gameObject.tag == "DontJump")
            {
                BigAllowToJump = false;
            }
            // Spikes replace the character with the deadPlayer prefab.
            if (other.gameObject.tag == "Spikes")
            {
                Instantiate(deadPlayer, transform.position, transform.rotation);
                Destroy(gameObject);
            }

            // Landing: entering any of these tags after a jump restores canJump and plays a
            // landing sound. Contacts while already grounded play nothing.
            if (other.gameObject.tag == "Button" || other.gameObject.tag == "Ground" || other.gameObject.tag == "Player" || other.gameObject.tag == "PlayerToKill" || other.gameObject.tag == "Feder" || other.gameObject.tag == "UpPicker")
            {
                if (canJump == false)
                {
                    canJump = true;
                    audioJump.pitch = Random.Range(0.9f, 1.1f);
                    audioJump.clip = runningClipsNormal[Random.Range(0, runningClipsNormal.Length)];
                    audioJump.Play();
                }
            }
            // Finish reloads the current scene.
            if (other.gameObject.tag == "Finish")
            {

                Application.LoadLevel(Application.loadedLevel);
            }
        }
    }
    /// <summary>
    /// Undoes the trigger-held flags. Leaving DontJump allows jumping again, and leaving DontJump2
    /// sets canJump to true even in mid-air. Feder also plays its sound on exit.
    /// </summary>
    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "DontJump")
        {
            BigAllowToJump = true;
        }
        if (other.gameObject.tag == "DontJump2")
        {
            canJump = true;
        }
        if (other.gameObject.tag == "Feder" && !audioFeder.isPlaying)
        {
            audioFeder.pitch = Random.Range(0.9f, 1.2f);
            audioFeder.Play();
        }
    }

}
