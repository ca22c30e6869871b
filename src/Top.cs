/*
 * Sends each title screen button to another scene. Only the start button chooses: it goes to
 * MyPage once the FirstExec key exists, and to the intro Tutorial otherwise.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Top : MonoBehaviour
{

    void Start()
    {

    }

    void Update()
    {

    }
    /// <summary>
    /// The intro writes the key when it finishes, so later launches skip it.
    /// </summary>
    public void GetStartButtonDown()
    {
        //初回起動済みのとき
        if (PlayerPrefs.HasKey("FirstExec"))
        {
            //マイページシーンへ遷移
            SceneManager.LoadScene("MyPage");

        }
        else
        {
            //チュートリアルシーンへ遷移
            SceneManager.LoadScene("Tutorial");
        }
       

    }
    public void GetTutorialButtonDown()
    {
        //チュートリアルシーンへ遷移
        SceneManager.LoadScene("Tutorial");
    }

    public void GetMyPageButtonDown()
    {
        SceneManager.LoadScene("SelectColor");
    }

    public void GetTutorialGameButtonDown()
    {
        //チュートリアルシーンへ遷移
        SceneManager.LoadScene("GameTutorial");
    }


}
