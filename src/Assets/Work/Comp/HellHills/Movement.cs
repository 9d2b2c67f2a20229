/*
 * Drives the player each frame from arrow keys while the game runs. A thin probe under the feet
 * sets grounded. Walking, crouching, variable-height jumps and fast drops then write the
 * Rigidbody2D velocity. A box overlap against hostileMask ends the game through GameRun.GameOver.
 * The jumping flag keeps grounded false while rising, so a jump starts once per takeoff and a
 * released key halves upward speed only once.
 */
using UnityEngine;

public class Movement : MonoBehaviour
{
    private bool canWalk;
    private bool crouched;
    private bool grounded;
    /// <summary>
    /// Stays true from jump start until the up key is released while rising, vertical speed reaches
    /// zero or below, or a fast drop begins.
    /// </summary>
    private bool jumping;
    private float walkSpeed;
    private float jumpSpeed;
    private Rigidbody2D rb;
    private Collider2D coll;
    [SerializeField] private LayerMask groundMask;
    [SerializeField] private LayerMask hostileMask;
    private AudioSource voleAudio;
    [SerializeField] private AudioClip[] jumpSounds;
    private void Start()
    {
        walkSpeed = 7.0f;
        jumpSpeed = 22.0f;
        canWalk = false;
        crouched = false;
        grounded = false;
        jumping = false;
        rb = gameObject.GetComponent<Rigidbody2D>();
        coll = gameObject.GetComponent<BoxCollider2D>();
        voleAudio = GetComponent<AudioSource>();
    }
    private void Update()
    {
        // Nothing below runs after GameOver clears running.
        if (GameRun.running)
        {
            // 【接地】
            grounded = jumping ? false : Physics2D.OverlapBox(new Vector2(transform.position.x, transform.position.y - 0.655f), new Vector2(1.6f, 0.05f), 0.0f, groundMask);
            // 【左右移動】
            if (canWalk)
            {
                rb.velocity = new Vector2(walkSpeed * Input.GetAxisRaw("Horizontal"), rb.velocity.y);
                // Flips facing by setting x scale to the raw axis, -1 or 1. Zero input keeps the
                // last facing.
                if (Input.GetAxisRaw("Horizontal") != 0.0f) transform.localScale = new Vector3(Input.GetAxisRaw("Horizontal"), transform.localScale.y, 1);
            }
            // 【しゃがみ】
            if (!crouched && grounded && Input.GetKey(KeyCode.DownArrow))
            {
                // The 0.3 drop here and the 0.3 rise on release must stay paired, or each crouch
                // would shift the player's height.
                transform.position = new Vector3(transform.position.x, transform.position.y - 0.3f, 0);
                // The half y scale also shrinks the hostile check box, whose height is
                // localScale.y times 1.2: 1.2 standing, 0.6 crouched.
                transform.localScale = new Vector3(transform.localScale.x, 0.5f, 1);
                crouched = true;
            }
            else if (crouched && Input.GetKeyUp(KeyCode.DownArrow))
            {
                transform.position = new Vector3(transform.position.x, transform.position.y + 0.3f, 0);
                transform.localScale = new Vector3(transform.localScale.x, 1, 1);
                crouched = false;
            }
            // 【ジャンプ】
            // 開始（キーを押している間かつ接地中）
            if (Input.GetKey(KeyCode.UpArrow) && grounded && !crouched)
            {
                // Holding up relaunches on any frame where grounded is true. Once jumping is set,
                // grounded is forced false, so this fires once per takeoff.
                rb.velocity = new Vector2(rb.velocity.x, jumpSpeed);
                // Integer Random.Range excludes its upper bound, so one of jumpSounds[0] to [3]
                // plays. The array therefore needs at least four clips.
                voleAudio.PlayOneShot(jumpSounds[UnityEngine.Random.Range(0, 4)]);
                jumping = true;
            }
            // 短縮（キー離した瞬間かつ上昇中）
            if (Input.GetKeyUp(KeyCode.UpArrow) && jumping && rb.velocity.y > 0) 
            {
                // Releasing up while rising halves upward speed, for example from 22 to 11, for a
                // short hop. Clearing jumping prevents a second halving.
                rb.velocity = new Vector2(rb.velocity.x, rb.velocity.y / 2);
                jumping = false;
            }
            else if (rb.velocity.y <= 0.0f) jumping = false;
            // 【空中でのダウン】
            // 速（キー押した瞬間かつ空中）
            if (Input.GetKeyDown(KeyCode.DownArrow) && !grounded)
            {
                // Pressing down in the air slams downward at full jumpSpeed, which is -22.
                rb.velocity = new Vector2(rb.velocity.x, -jumpSpeed);
                jumping = false;
            }
            // 遅（キーを離した瞬間かつ空中）
            else if (Input.GetKeyUp(KeyCode.DownArrow) && !grounded)
            {
                // -22 / 4 = -5.5. The clamp that follows keeps vertical speed within ±22 every
                // frame.
                rb.velocity = new Vector2(rb.velocity.x, -jumpSpeed / 4);
            }
            // 【縦速度制御】
            rb.velocity = new Vector2(rb.velocity.x, Mathf.Clamp(rb.velocity.y, -jumpSpeed, jumpSpeed));
            // 【敵衝突判定】
            if (Physics2D.OverlapBox(new Vector2(transform.position.x, transform.position.y - transform.localScale.y * 0.05f), new Vector2(1.64f, transform.localScale.y * 1.2f), 0.0f, hostileMask) != null) GameObject.Find("Script Manager").GetComponent<GameRun>().GameOver();
        }
    }
}
