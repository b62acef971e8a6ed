/*
 * Moves a power-up down by the spawner's base speed each physics step. It removes itself below y
 * -6 or on touching a Player-tagged collider, while the player reacts to its tag.
 */
using UnityEngine;

public class PowersUp : MonoBehaviour
{
    public Rigidbody2D rb2D;
    float speed;
    private void Start()
    {
        rb2D = GetComponent<Rigidbody2D>();
        speed = PlataformSpawner.speed;
    }
    private void FixedUpdate()
    {
        rb2D.MovePosition(new Vector2(rb2D.position.x, rb2D.position.y - speed));
        if (rb2D.position.y <= -6)
        {
            Destroy(this.gameObject);
        }
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            Destroy(this.gameObject);
        }
    }
}
