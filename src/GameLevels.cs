/*
 * The menu button starts the SceneFader's FadeIn, passing ChangeLevel, which loads the Menu scene,
 * as its callback.
 */
using UnityEngine;

public class GameLevels : MonoBehaviour {

    void ChangeLevel()
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene("Menu");
    }

    public void MenuButtonClicked()
    {
        GameObject.FindGameObjectWithTag("SceneFader").GetComponent<SceneFader>().FadeScene(FadeState.FadeIn, ChangeLevel);
    }
}
