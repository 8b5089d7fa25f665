/*
 * Holds a level name with its background and poster buttons.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelCard : MonoBehaviour
{
    public string levelName;
    public Button btnBackground;
    public Button btnPoster;   
}
