/*
 * Runs an endless coroutine. Each round it waits a random time shortened by Score.speedGameAscent,
 * then places two random platform prefabs at y 7 on opposite sides of the area. It sometimes also
 * places a random power-up at y 8 above the second one. The static PlatformPosicion keeps the last
 * spawn point for the player's respawn.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlataformSpawner : MonoBehaviour
{
    public GameObject[] Plataforms;
    public GameObject[] PowerUps;
    public static Vector2 PlatformPosicion = new Vector2(0,7);
    Vector2 PowerUpPosicion = new Vector2(0, 8);
    public static float speed = 0.03f;
    private float waitTime;
    private int randomPlatform;
    private float temp;
    private void Start()
    {
        StartCoroutine("Spawner");
    }
    private void Update()
    {
        
    }
    IEnumerator Spawner()
    {
        while (true)
        {
            waitTime = Random.Range(1.5f, 2) - Score.speedGameAscent;
            yield return new WaitForSecondsRealtime(waitTime);
            PlatformPosicion.x = Random.Range(-5.5f, 5.5f);
            randomPlatform = Random.Range(0, Plataforms.Length);
            Instantiate(Plataforms[randomPlatform], PlatformPosicion, new Quaternion(0, 0, 0, 0));
            temp = PlatformPosicion.x;
            randomPlatform = Random.Range(0, Plataforms.Length);
            // The second x goes on the wider side. For example, temp 2 gives 3.5 against 7.5, so x
            // is drawn from -5.5 to -3.5, which keeps the pair at least 5.5 apart.
            if (5.5f - temp > 5.5f + temp)
            {
                PlatformPosicion.x = Random.Range(temp+5.5f, 5.5f);
            }
            else{
                PlatformPosicion.x = Random.Range(-5.5f, temp - 5.5f);
            }
            PowerUpPosicion.x = PlatformPosicion.x;
            Instantiate(Plataforms[randomPlatform], PlatformPosicion, new Quaternion(0, 0, 0, 0));
            // The integer range is -20 to 19, so 19 of the 40 values spawn a power-up.
            if (Random.Range(-20, 20) > 0)
            {
                Instantiate(PowerUps[Mathf.FloorToInt(Random.Range(0, PowerUps.Length))], PowerUpPosicion, new Quaternion(0, 0, 0, 0));
            }
        }
    }
}
