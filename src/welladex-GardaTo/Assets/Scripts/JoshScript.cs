/*
 * Controls one player character. Start works out which of the four slots it is from PlayerNumber,
 * and removes the object if PlayerPrefs marks that slot as unused. It also picks the animator
 * controller from the saved color and animation indices. Update reads the player's horizontal axis
 * and drives the facing, animation, heart sprites and coin counter. FixedUpdate applies movement
 * and multi-jumps, and pushes the body sideways while it stands on a moving platform. Trigger
 * contacts handle death, the one-time revive, extra jumps and coin totals.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class JoshScript : MonoBehaviour
{
    //array con datos fijos
    readonly string[] AxisInputHorizontalArr = { "Horizontal1", "Horizontal2", "Horizontal3", "Horizontal4" };
    /// <summary>
    /// These tables are indexed by PlayerNumber, so it must be 0 to 3; index 1 reads axis
    /// Horizontal2 and the prefs keys animation2, color2 and play2.
    /// </summary>
    readonly string[] animationArr = { "animation1", "animation2", "animation3", "animation4" };
    readonly string[] colorArr = { "color1", "color2", "color3", "color4" };
    /// <summary>
    /// Refers to whatever array Config.animationsOutput holds when this component is created; the
    /// saved animation index selects an entry in it.
    /// </summary>
    public readonly Config.animObj[] animations = Config.animationsOutput;
    readonly string[] playArr = { "play1", "play2", "play3", "play4" };
    //Player number
    [Header("Player :")]
    public int PlayerNumber;
    /// <summary>
    /// Filled in Start from Config's static key tables; only the entry at PlayerNumber is used.
    /// </summary>
    private KeyCode[] UpArr;
    private KeyCode[] DownArr;
    //Raycast
    [Header("Ray Cast :")]
    [SerializeField] private LayerMask escenaryLayerMask; //Variable para saber cual sera el Layer a checkar
    /// <summary>
    /// Layer of platforms that carry the player; a hit on it sets status from that platform's tag.
    /// </summary>
    [SerializeField]private LayerMask MovementPlatform;
    /// <summary>
    /// Added to the collider's half height to give the length of both downward rays.
    /// </summary>
    public float extraHeight;

    //Vars del movimiento
    [Header("Vars Movimiento :")]
    public float speed;
    public float jumpForce;
    private Vector2 inputVector;
    private Rigidbody2D rb2D;
    private CapsuleCollider2D cc2D;
    private Animator anim;
    private string AxisInputHorizontal;
    private KeyCode up;
    private KeyCode down;
    /// <summary>
    /// Cleared when any jump starts and set again by the Jump coroutine after JumpDelay, so an air
    /// jump must wait 0.4 s after the previous jump.
    /// </summary>
    bool canjump=true;

    [Header("Saltos :")]
    public int doubleJumps;
    /// <summary>
    /// Air jumps left before landing; refilled to doubleJumps whenever a jump starts from the
    /// ground.
    /// </summary>
    private int tempJumps;
    private int colorPP;
    private int animationPP;
    /// <summary>
    /// Set by the heart power-up; lets the next Kill trigger respawn the player instead of
    /// destroying it.
    /// </summary>
    private bool revive;
    WaitForSecondsRealtime JumpDelay = new WaitForSecondsRealtime(0.4f);
    public bool Heart = true;

    private string status;
    public float moveSpeedOnPlatform;
    
    public bool SecondHeart;
    public SpriteRenderer HeartSP;
    public SpriteRenderer SecondHeartSP;
    public Sprite HeartOn;
    public Sprite HeartOff;
    public Text Contador;
    public int Coins;
    void Start()
    {
        AxisInputHorizontal = AxisInputHorizontalArr[PlayerNumber];
        UpArr = Config.UpArr;
        DownArr = Config.DownArr;
        up = UpArr[PlayerNumber];
        down = DownArr[PlayerNumber];
        // A value of 1 means this slot is not playing (EsceneManagemento's Plays methods write
        // these keys), so the heart is shown off and the object is removed.
        if (PlayerPrefs.GetInt(playArr[PlayerNumber]) == 1)
        {
            HeartSP.sprite = HeartOff;
            Destroy(gameObject);
        }
        rb2D = GetComponent<Rigidbody2D>();
        cc2D = GetComponent<CapsuleCollider2D>();
        anim = GetComponent<Animator>();
        tempJumps = doubleJumps;
        colorPP = PlayerPrefs.GetInt(colorArr[PlayerNumber]);
        animationPP = PlayerPrefs.GetInt(animationArr[PlayerNumber]);
        // Color 0 to 3 maps to red, yellow, blue, pink, which is not the field order of animObj;
        // any other value leaves the controller unchanged.
        switch (colorPP)
        {
            case 0:
                GetComponent<Animator>().runtimeAnimatorController = animations[animationPP].red;
                break;
            case 1:
                GetComponent<Animator>().runtimeAnimatorController = animations[animationPP].yellow;
                break;
            case 2:
                GetComponent<Animator>().runtimeAnimatorController = animations[animationPP].blue;
                break;
            case 3:
                GetComponent<Animator>().runtimeAnimatorController = animations[animationPP].pink;
                break;
        }
        
        Heart = true;
        SecondHeart = false;
    }
    private void Update()
   {
        // The axis is read every frame here and applied to the body in FixedUpdate.
        inputVector.x = Input.GetAxis(AxisInputHorizontal);

        if (!IsGrounded())
        {
            anim.SetBool("Jump", true);
        }
        else
        {
            anim.SetBool("Jump", false);
        }

        // The 0.1 dead zone keeps the last facing when nearly still; moving left flips the sprite.
        if (rb2D.velocity.x > 0.1)
        {
            gameObject.GetComponent<SpriteRenderer>().flipX = false;
            GetComponent<Animator>().SetBool("Walking", true);
        }
        else if(rb2D.velocity.x < -0.1)
        {
            gameObject.GetComponent<SpriteRenderer>().flipX = true;
            GetComponent<Animator>().SetBool("Walking", true);
        }
        else
        {
            GetComponent<Animator>().SetBool("Walking", false);
        }

        if (SecondHeart)
        {
            SecondHeartSP.sprite = HeartOn;
        }
        else
        {
            SecondHeartSP.sprite = HeartOff;
        }

        // The main heart stays on for as long as this object exists.
        HeartSP.sprite = HeartOn;

        Contador.text = Coins.ToString();
    }
    private void FixedUpdate()
    {
        // Only horizontal velocity is replaced each step, so gravity and jump speed carry on.
        rb2D.velocity = new Vector2(inputVector.x * speed, rb2D.velocity.y);

        // Example with doubleJumps 1: a ground jump refills tempJumps to 1; holding up in the air
        // 0.4 s later spends it, leaving 0 until the player lands again.
        if (Input.GetKey(up) && IsGrounded())
        {
            tempJumps = doubleJumps;
            canjump = false;
            StartCoroutine("Jump");
        }
        else if (Input.GetKey(up) && tempJumps > 0 && canjump)
        {
            tempJumps--;
            canjump = false;
            StartCoroutine("Jump");
        }

        // Force is added every physics step while standing on a moving platform; Plataforma tags
        // each one Left or Right at random.
        if (IsMoved())
        {
            Debug.Log(status);
            if (status == "Left")
            {
                Debug.Log("izquierda");
                rb2D.AddForce(new Vector2(-moveSpeedOnPlatform, 0));
            }
            else
            {
                Debug.Log("derecha");
                rb2D.AddForce(new Vector2(moveSpeedOnPlatform, 0));
            }
        }
    }
    //Metodo para saber si estamos sobre el suelo
    private bool IsGrounded()
    {
        // The ray reaches extraHeight past the collider's half height below the position and only
        // hits escenaryLayerMask.
        RaycastHit2D raycastHit = Physics2D.Raycast(transform.position, Vector2.down, cc2D.bounds.extents.y + extraHeight, escenaryLayerMask);
        return raycastHit.collider != null;
    }
    private bool IsMoved()
    {
        RaycastHit2D raycastHit = Physics2D.Raycast(transform.position, Vector2.down, cc2D.bounds.extents.y + extraHeight, MovementPlatform);
        if (raycastHit.collider != null)
        {
            // When nothing is hit, status keeps its previous tag.
            status = raycastHit.collider.gameObject.tag;
        }
        return raycastHit.collider != null;
    }
    IEnumerator Jump()
    {
        // Setting the vertical velocity directly gives the same jump whatever the falling speed.
        rb2D.velocity = new Vector2(rb2D.velocity.x, jumpForce);
        yield return JumpDelay;
        canjump = true;
    }


    //COLLISIONS
    private void OnTriggerEnter2D(Collider2D collision)
    { 
        if (collision.CompareTag("Kill"))
        {
            if (revive)
            {
                // Respawns one unit above the spawner's static point, whose x is the last platform
                // placed and whose y the spawner keeps at 7.
                rb2D.position = new Vector2(PlataformSpawner.PlatformPosicion.x,PlataformSpawner.PlatformPosicion.y + 1);
                revive = false;
                SecondHeart = false;
            }
            else
            {
                HeartSP.sprite = HeartOff;
                Destroy(gameObject);
            }
        }
        if(collision.CompareTag("JumpPorwerUp"))
        {
            // Each pickup adds one air jump for the rest of the life and refills the current
            // count.
            doubleJumps = doubleJumps + 1;
            tempJumps = doubleJumps;
        }
        if (collision.CompareTag("HearthPowerUp"))
        {
            revive = true;
            SecondHeart = true;
        }
        // Each coin tag adds its face value to Coins, which Update shows in Contador.
        if (collision.CompareTag("1coin"))
        {
            Coins++;
        }
        if (collision.CompareTag("5coin"))
        {
            Coins += 5;
        }
        if (collision.CompareTag("10coin"))
        {
            Coins += 10;
        }
        if (collision.CompareTag("15coin"))
        {
            Coins += 15;
        }
    }
}
