using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Tutorial : MonoBehaviour
{
    public static int click_count = 0;
    /// <summary>
    /// Becomes 1 once all intro lines have been clicked through; Update then marks first launch
    /// done and loads Rule. Start sets it and click_count back to 0, so the intro can be opened
    /// again.
    /// </summary>
    public static int progress;
    private string[] message = new string[] {"はじめまして\n『FakeDigger』の\n世界へようこそ！", "ぼくはこの世界の\n案内人をしてるんだ\n", "『フェイ君』って\n呼んでね", "君の名は？"};

    private GameObject MessageText;
    private GameObject InputField;

    void Start()
    {
        progress = 0;
        click_count = 0;
        InputField = GameObject.Find("InputField");
        InputField.SetActive(false);

        MessageText = GameObject.Find("MessageText");
    }

    void Update()
    {

        // The last line asks for a name, so the input field appears and clicking is blocked.
        if (click_count == 3)
        {
            InputField.SetActive(true);
        }

        //フェイ君紹介が終わったなら
        if (progress==1)
        {
            //初回起動を禁止する
            PlayerPrefs.SetInt("FirstExec", 1);
            // Saved at once so the first-launch flag persists even if the app closes before normal
            // shutdown.
            PlayerPrefs.Save();

            //ルール画面へ移動
            SceneManager.LoadScene("Rule");
            return;
        }

        MessageText.GetComponent<Text>().text = message[click_count];
    }


    /// <summary>
    /// 説明文をクリックしたとき
    /// 名前入力中は進めない
    /// </summary>
    public void OnClick()
    {
        //名前入力中
        if (click_count == 3)
        {
            // Clicking stays blocked while the name is being entered; progress has to come from
            // outside this click handler.
            return;
        }

        click_count++;
        if (message.Length <= click_count)
        {
            progress ++;
            click_count = 0;
        }

    }
}
