using UnityEngine;

public class BackgroungParallax : MonoBehaviour
{
    public float velocity;
    public float TopMargin;
    public float DownMargin;

    //Start posiciones de los backgrounds
    public int posicion;
    void Start()
    {
        // Only layers 0 to 5 get a preset speed; any other value keeps the velocity set in the
        // Inspector.
        switch (posicion)
        {
            case 0:
                velocity = 0f;
                break;
            case 1:
                velocity = 1f;
                break;
            case 2:
                velocity = 2f;
                break;
            case 3:
                velocity = 4f;
                break;
            case 4:
                velocity = 6f;
                break;
            case 5:
                velocity = 8f;
                break;
        }
    }
    // Update is called once per frame
    void Update()
    {
        if(transform.position.y < DownMargin)//Limite de el background si es menor al limite del background que quiero colocar
        {
            // X is always reset to 0, so a background can only scroll vertically.
            transform.position = new Vector2(0, TopMargin);//igualo la posicion del background de abajo con el background del inicio
        }
    }
    /// <summary>
    /// Runs on the fixed step so the scroll speed stays constant whatever the frame rate. With the
    /// default 0.02 s step, velocity 2 moves 0.002 per step, or 0.1 units per second.
    /// </summary>
    private void FixedUpdate()//Con este FixedUpdate nos aseguramos que el movimiento de background linealmente se recorre
    {
        transform.position = new Vector2(0,transform.position.y - velocity / 1000 );
    }
}
