/*
 * Drives one player. Each frame it reads five keys, turns and moves the player, switches its two
 * lights, breaks a wall ahead through GameManager when off cooldown, and reports the cooldown to
 * Game. Picking up one of its own objectives plays a sound, applies the objective's effect,
 * updates the item label and scores a point. Touching an Enemy clears isAlive. GameManager assigns
 * the keys and gameManagerObject right after spawning.
 */
using UnityEngine;

public class PlayerManager : MonoBehaviour
{
    public float speed = 50;
    public int vision = 50;
    public float build_cd = 10;
    public bool isAlive = true;
    public int id;

    private Vector3 forward = new Vector3(0, 1, 0);
    /// <summary>
    /// Seconds left before the next wall break; 0 or less means ready.
    /// </summary>
    private float on_cd = 0;
    
    public KeyCode up;
    public KeyCode down;
    public KeyCode left;
    public KeyCode right;
    public KeyCode build_wall;

    public GameObject gameManagerObject;
    private GameManager gameManager;
    private Rigidbody2D rb;
    [SerializeField]
    private Animator animator;
    // Start is called before the first frame update
    void Start()
    {
        // gameManagerObject must already be set. GameManager assigns it right after Instantiate,
        // which happens before the clone's Start runs.
        gameManager = gameManagerObject.GetComponent<GameManager>();
        rb = GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update()
    {
        float animatorSpeed = 0;
        // Diagonal pairs are tested before single keys, so holding up and left faces (-1, 1)
        // rather than straight up.
        if (Input.GetKey(up) && Input.GetKey(left))
        {
            forward = new Vector3(-1, 1, 0);
            // Translate moves along local up, which is set to forward only later in this Update,
            // so a new heading steers movement from the next frame. The √2 factor lengthens
            // diagonal steps: speed 50 at 0.02 s moves 1 unit straight and about 1.41 diagonally.
            transform.Translate(new Vector2(0, speed * Time.deltaTime * Mathf.Sqrt(2)));
            animatorSpeed = speed;
            // The child 0 light is on for every heading except straight down, which switches to
            // the child 1 light instead.
            transform.GetChild(1).gameObject.GetComponent<Light>().enabled = false;
            transform.GetChild(0).gameObject.GetComponent<Light>().enabled = true;

        }
        else if (Input.GetKey(up) && Input.GetKey(right))
        {
            forward = new Vector3(1, 1, 0);
            transform.Translate(new Vector2(0, speed * Time.deltaTime * Mathf.Sqrt(2)));
            animatorSpeed = speed;
            transform.GetChild(1).gameObject.GetComponent<Light>().enabled = false;
            transform.GetChild(0).gameObject.GetComponent<Light>().enabled = true;
        }
        else if (Input.GetKey(down) && Input.GetKey(left))
        {
            forward = new Vector3(-1, -1, 0);
            transform.Translate(new Vector2(0, speed * Time.deltaTime * Mathf.Sqrt(2)));
            animatorSpeed = speed;
            transform.GetChild(1).gameObject.GetComponent<Light>().enabled = false;
            transform.GetChild(0).gameObject.GetComponent<Light>().enabled = true;
        }
        else if (Input.GetKey(down) && Input.GetKey(right))
        {
            forward = new Vector3(1, -1, 0);
            transform.Translate(new Vector2(0, speed * Time.deltaTime * Mathf.Sqrt(2)));
            animatorSpeed = speed;
            transform.GetChild(1).gameObject.GetComponent<Light>().enabled = false;
            transform.GetChild(0).gameObject.GetComponent<Light>().enabled = true;
        }
        else if (Input.GetKey(up))
        {
            forward = new Vector3(0, 1, 0);
            transform.Translate(new Vector2(0, speed * Time.deltaTime));
            animatorSpeed = speed;
            transform.GetChild(1).gameObject.GetComponent<Light>().enabled = false;
            transform.GetChild(0).gameObject.GetComponent<Light>().enabled = true;
        }
        else if (Input.GetKey(down))
        {
            forward = new Vector3(0, -1, 0);
            transform.Translate(new Vector2(0, speed * Time.deltaTime));
            animatorSpeed = speed;
            transform.GetChild(0).gameObject.GetComponent<Light>().enabled = false;
            transform.GetChild(1).gameObject.GetComponent<Light>().enabled = true;
            
        }
        else if (Input.GetKey(left))
        {
            forward = new Vector3(-1, 0, 0);
            transform.Translate(new Vector2(0, speed * Time.deltaTime));
            animatorSpeed = speed;
            transform.GetChild(1).gameObject.GetComponent<Light>().enabled = false;
            transform.GetChild(0).gameObject.GetComponent<Light>().enabled = true;
        }
        else if (Input.GetKey(right))
        {
            forward = new Vector3(1, 0, 0);
            transform.Translate(new Vector2(0, speed * Time.deltaTime));
            animatorSpeed= speed;
            transform.GetChild(1).gameObject.GetComponent<Light>().enabled = false;
            transform.GetChild(0).gameObject.GetComponent<Light>().enabled = true;

        } 
       
      
        // The key is polled each frame while held, so a break fires as soon as on_cd reaches 0 and
        // the cooldown then restarts at build_cd.
        if (Input.GetKey(build_wall) && on_cd <= 0)
        {
            gameManager.RemoveWall(transform.position, forward, id);
            on_cd = build_cd;
        }
        transform.up = forward;
        if (on_cd > 0)
        {
            // on_cd drops by the frame time; the label shows it truncated, so 9.7 displays as 9.
            on_cd -= Time.deltaTime;
        }
    
        animator.SetFloat("speed", animatorSpeed);

      
        // gui management
        Game.Instance.setCD((int)on_cd, id);


    }

    void OnCollisionEnter2D(Collision2D other)
    {
        // Walls tagged "Wall " plus this id, such as "Wall 1", stop blocking this player after the
        // first contact; the ignore is pairwise, so other players still collide with them.
        if (other.gameObject.tag == "Wall " + id.ToString())
        {
            Physics2D.IgnoreCollision(gameObject.GetComponent<Collider2D>(), other.gameObject.GetComponent<Collider2D>());
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Item"))
        {
            Objective objectif = other.gameObject.GetComponent<Objective>();
            if (objectif != null) {
                // idPlayer is 0-based, so player 1 only collects objectives whose idPlayer is 0.
                if (objectif.idPlayer + 1 == id)
                {
                  
                    GameObject.FindGameObjectWithTag("Music").GetComponent<MusicClass>().PlayPickUpItem();
                    ApplyEffect(objectif.type);
                    // Destroy takes effect at the end of the frame, so objectif.type is still
                    // readable afterwards. Goal comes last because reaching maxScore loads
                    // EndMenu.
                    Destroy(other.gameObject);
                    Game.Instance.setText(objectif.type, id);
                    gameManager.Goal(id, 1);

                }



            }

        }
        if (other.CompareTag("Enemy"))
        {
            isAlive = false;
        }
    }

    private void ApplyEffect(int bonus_type)
    {
        switch (bonus_type)
        {
            // speed
            case (1):
                // Type 1 compounds the speed, so two pickups take 50 to 112.5.
                speed *= 1.5f;
                break;
            // vision
            case (2):
                // Type 2 widens both lights' spot angle by 20, e.g. from 50 to 70.
                vision += 20;
                UpdateVision(vision);
                break;
            // cd
            case (3):
                // Type 3 cuts the wall-break cooldown by 2 seconds, e.g. from 10 to 8.
                build_cd -= 2;
                break;

            default:
                break;
        }
    }


    private void UpdateVision(int vision)
    {
        transform.GetChild(0).gameObject.GetComponent<Light>().spotAngle = vision;
        transform.GetChild(1).gameObject.GetComponent<Light>().spotAngle = vision;

    }
}
