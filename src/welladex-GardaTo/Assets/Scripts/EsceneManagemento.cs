using UnityEngine;
using UnityEngine.SceneManagement;//IMPORTANTE PARA PODER ACCEDER AL ESCENE MANAGER

public class EsceneManagemento : MonoBehaviour
{
    //Escenes
    public string Play;
    public string Options;
    public string Menu;
    public string Store;

    //Booleans  para activar el salir con esc
    public bool escToExitMenu;
    public bool escToExitGame;

    //Imput ESC
    public GameObject canvasExit;//este canvas debe tener escondida un panel con el preguntar si desea solir del juego
    //Each scene 

    public string players1;
    public string players2;
    public string players3;
    public string players4;

    public string game;
    
    //int Number of playes
    public int number;
    // Update is called once per frame
    void Update()
    {
       //Si quieren activar la opcion de salir con escape del Menu
       //se activa el boolean en cada scena correspondiente
        if (escToExitMenu && Input.GetKey("escape"))
        {
            esceneMenu();
        }

        //Si quieren activar la opcion de salir con escape del juego
       //se activa el boolean en cada scena correspondiente
        if (escToExitGame && Input.GetKey("escape"))
        {
            ExitCanvas();
        }
    }
    public void escenePlay()
    {
        SceneManager.LoadScene(Play);
    }
    public void esceneOptions()
    {
        SceneManager.LoadScene(Options);
    }
    public void esceneMenu()
    {
        SceneManager.LoadScene(Menu);
    }
    public void ExitGame()
    {
        Application.Quit();
    }
    public void StoreGame()
    {
        SceneManager.LoadScene(Store);
    }
    public void CloseExitCanvas()
    {
        canvasExit.SetActive(false);
    }
    public void ExitCanvas()
    {
        canvasExit.SetActive(true);
    }
    /// <summary>
    /// Each PlaysN loads its scene and then writes the prefs. LoadScene finishes on the next frame,
    /// so the new scene's Start reads these values. A "playN" value of 0 keeps that player and 1
    /// removes it. UIcardAmount is the number of player cards kept on screen.
    /// </summary>
    public void Plays1()
    {
        
        SceneManager.LoadScene(players1);
        PlayerPrefs.SetInt("play1", 0);
        PlayerPrefs.SetInt("play2", 1);
        PlayerPrefs.SetInt("play3", 1);
        PlayerPrefs.SetInt("play4", 1);
        PlayerPrefs.SetInt("UIcardAmount", 1);
    }
    public void Plays2()
    {
        SceneManager.LoadScene(players2);
        PlayerPrefs.SetInt("play1", 0);
        PlayerPrefs.SetInt("play2", 0);
        PlayerPrefs.SetInt("play3", 1);
        PlayerPrefs.SetInt("play4", 1);
        PlayerPrefs.SetInt("UIcardAmount", 2);
    }
    public void Plays3()
    {
        SceneManager.LoadScene(players3);
        PlayerPrefs.SetInt("play1", 0);
        PlayerPrefs.SetInt("play2", 0);
        PlayerPrefs.SetInt("play3", 0);
        PlayerPrefs.SetInt("play4", 1);
        PlayerPrefs.SetInt("UIcardAmount", 3);
    }
    public void Plays4()
    {
        SceneManager.LoadScene(players4);
        PlayerPrefs.SetInt("play1", 0);
        PlayerPrefs.SetInt("play2", 0);
        PlayerPrefs.SetInt("play3", 0);
        PlayerPrefs.SetInt("play4", 0);
        PlayerPrefs.SetInt("UIcardAmount", 4);
    }
    public void EnterGame()
    {
        SceneManager.LoadScene(game);
    }
}
