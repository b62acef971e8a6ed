/*
 * Slides a platform down every physics step and removes it once it reaches y -6. Start tags it
 * Left or Right at random; the player reads that tag to be pushed, and moving platforms show it
 * through the Animator's right flag.
 */
using UnityEngine;

public class Plataforma : MonoBehaviour
{
    public Rigidbody2D rb2D;
    float speed;
    public bool MovementPlatform;
    private void Start()
    {
        rb2D = GetComponent<Rigidbody2D>();
        speed = PlataformSpawner.speed;
        if (UnityEngine.Random.Range(0, 2) == 1)
        {
            tag = "Right";
        }
        else {
            tag = "Left";
        }
        
    }
    private void Update()
    {
        if (rb2D.position.y <= -6)
        {
            Destroy(this.gameObject);
        }
        if (MovementPlatform)
        {
            if (tag == "Right")
            {
                GetComponent<Animator>().SetBool("right", true);
            }
            else
            {
                GetComponent<Animator>().SetBool("right", false);
            }
        }
    }
    private void FixedUpdate()
    {
        // Example: speedGameAscent 0.2 gives 0.03 + 0.002 = 0.032 units per step.
        speed = PlataformSpawner.speed + (Score.speedGameAscent/100);
        rb2D.MovePosition(new Vector2(rb2D.position.x, rb2D.position.y - speed));
    }
}
