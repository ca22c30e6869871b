/*
 * Shows a player's saved profile beside one of six selectable entries, with paging buttons and
 * scene links. Everything here shares the static player_color index, which runs from 0 to 5. Start
 * draws the name, overall and per-entry record, prize total and rank from PlayerPrefs. The paging
 * buttons wrap the index and swap the picture and money text, and Update sets which panels are
 * visible on every frame. Because the index is static, it survives reloading this scene, so the
 * same entry shows again.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SelectColor : MonoBehaviour
{
    /// <summary>
    /// Holds the selected entry within 0 to 5. It also builds the record keys, so index 3 reads
    /// WIN3 and LOSE3.
    /// </summary>
    public static int player_color = 0;
    private GameObject Select_Target;
    private GameObject Before_Target;
    private GameObject Next_Target;
    private GameObject GameStart;
    private GameObject X_Mark;
    private GameObject NameText;
    private GameObject TotalBattleRecordText;
    private GameObject BattleRecordText;
    private GameObject TotalPrizeText;
    private GameObject RankText;
    private GameObject AllColorBonusText;
    private GameObject CompleteColorBonusText;
    private GameObject MoneyText;

    private GameObject[] TargetImage = new GameObject[12];

    private string[] open_image_path = new string[] { "0", "1", "2", "3", "4", "5" };
    private string[][] close_image_path = new string[][] {new string[]{ "10", "20", "30", "40", "50", "00", "12", "13", "14", "23", "24", "34" },
                                                        new string[]{ "10", "12", "13", "14", "00" },
                                                        new string[]{ "20", "12", "23", "24", "00" },
                                                        new string[]{ "30", "13", "23", "34", "00" },
                                                        new string[]{ "40", "14", "24", "34", "00" },
                                                        new string[]{ "50", "12", "13", "14", "00", "23", "24", "34" }
                                                            };

    /// <summary>
    /// Holds the amount shown for each player_color index, so it needs six entries, as
    /// open_image_path does.
    /// </summary>
    private int[] money = new int[] { -200, 200, 200, 200, 200, 100 };

    void Start()
    {
        TargetImage[0] = GameObject.Find("Target1");
        TargetImage[1] = GameObject.Find("Target2");
        TargetImage[2] = GameObject.Find("Target3");
        TargetImage[3] = GameObject.Find("Target4");
        TargetImage[4] = GameObject.Find("Target5");
        TargetImage[5] = GameObject.Find("Target6");
        TargetImage[6] = GameObject.Find("Target7");
        TargetImage[7] = GameObject.Find("Target8");
        TargetImage[8] = GameObject.Find("Target9");
        TargetImage[9] = GameObject.Find("Target10");
        TargetImage[10] = GameObject.Find("Target11");
        TargetImage[11] = GameObject.Find("Target12");

        Select_Target = GameObject.Find("Select_Target");
        MoneyText = GameObject.Find("MoneyText");
        GameStart = GameObject.Find("GameStart");
        X_Mark = GameObject.Find("X_Mark");
        NameText = GameObject.Find("NameText");
        NameText.GetComponent<Text>().text = PlayerPrefs.GetString("USER_NAME");

        // PlayerPrefs.GetInt returns 0 for keys never saved, so a new player sees 0 wins and 0
        // losses.
        int win = PlayerPrefs.GetInt("WIN");
        int lose = PlayerPrefs.GetInt("LOSE");
        TotalBattleRecordText = GameObject.Find("TotalBattleRecordText");
        TotalBattleRecordText.GetComponent<Text>().text = "総合戦績   " + win + " 勝 " + lose + " 敗 ";

        int win_color = PlayerPrefs.GetInt("WIN" + player_color);
        int lose_color = PlayerPrefs.GetInt("LOSE" + player_color);
        BattleRecordText = GameObject.Find("BattleRecordText");
        BattleRecordText.GetComponent<Text>().text = "戦績   " + win_color + " 勝 " + lose_color + " 敗 ";

        int prize = PlayerPrefs.GetInt("PRIZE");
        TotalPrizeText = GameObject.Find("TotalPrizeText");
        TotalPrizeText.GetComponent<Text>().text = "賞金総額  " + prize + " M ";

        RankText = GameObject.Find("RankText");
        AllColorBonusText = GameObject.Find("AllColorBonusText");
        CompleteColorBonusText = GameObject.Find("CompleteColorBonusText");

        string rank = "Blonze Digger";
        string rank_word = "Rank A";

        // The thresholds are strict: a prize of exactly 10000 falls to the last tier, while 10001
        // reaches the tier above.
        if (prize > 10000000)
        {
            rank = "Gold Digger";
        }
        else if (prize > 1000000)
        {
            rank = "Silver Digger";
        }
        else if(prize > 100000)
        {
            rank = "Blonze Digger";
        }
        else if (prize > 10000)
        {
            rank = "General Digger";
        }
        else
        {
            rank = "Baby Digger";
        }

        //強さランク

        int battle = win + lose;
        // The rate is computed in integers before the float conversion. For example, 7 wins and 4
        // losses give 700 / 11 = 63, so the letter is C.
        float win_rate = battle > 0 ? win * 100 / battle : 0;

        // Ten or fewer battles always give F, whatever the win rate.
        if (battle > 10)
        {
            if (win_rate >= 90.0)
            {
                rank_word = "S";
            }
            else if (win_rate >= 80.0)
            {
                rank_word = "A";
            }
            else if (win_rate >= 70.0)
            {
                rank_word = "B";
            }
            else if (win_rate >= 60.0)
            {
                rank_word = "C";
            }
            else if (win_rate >= 50.0)
            {
                rank_word = "D";
            }
            else
            {
                rank_word = "E";
            }
        }
        else
        {
            rank_word = "F";
        }


        RankText.GetComponent<Text>().text = rank_word + "級  " + rank;

        // Only the picture and money text are set here, and Update decides which panels show.
        DispImage(player_color);
        MoneyText.GetComponent<Text>().text = money[player_color] + "M";
    }

    void Update()
    {

        // This runs every frame and reads PlayerPrefs each time. Index 0 hides the start button
        // and per-entry record and shows the two bonus counters instead.
        if (player_color == 0)
        {
            GameStart.SetActive(false);
            BattleRecordText.SetActive(false);
            X_Mark.SetActive(true);
            AllColorBonusText.SetActive(true);
            CompleteColorBonusText.SetActive(true);

            int all = PlayerPrefs.GetInt("ALL_COLOR_BONUS");
            int complete = PlayerPrefs.GetInt("COMPLETE_COLOR_BONUS");

            AllColorBonusText.GetComponent<Text>().text = "全色ボーナス  " + all + " 回";
            CompleteColorBonusText.GetComponent<Text>().text = "同色ボーナス  " + complete + " 回";

        }
        else
        {
            GameStart.SetActive(true);
            BattleRecordText.SetActive(true);
            X_Mark.SetActive(false);
            AllColorBonusText.SetActive(false);
            CompleteColorBonusText.SetActive(false);

            // The text is refreshed every frame, because the paging buttons change player_color
            // without updating it.
            int win_color = PlayerPrefs.GetInt("WIN" + player_color);
            int lose_color = PlayerPrefs.GetInt("LOSE" + player_color);
            BattleRecordText.GetComponent<Text>().text = "戦績   " + win_color + " 勝 " + lose_color + " 敗 ";
        }
    }
    /// <summary>
    /// ゲーム開始ボタン
    /// </summary>
    public void GetStartButtonDown()
    {
        SceneManager.LoadScene("GameScene");

    }

    /// <summary>
    /// チュートリアルボタン
    /// </summary>
    public void GetHowToPlayButtonDown()
    {
        // The flag is set before loading, as Rule does on first play.
        TutorialMaster.IsInit = true;
        SceneManager.LoadScene("GameTutorial");

    }

    /// <summary>
    /// ルールボタン
    /// </summary>
    public void GetRuleButtonDown()
    {
        SceneManager.LoadScene("Rule");
    }

    /// <summary>
    /// 宝石表ボタン
    /// </summary>
    public void GetGemListButtonDown()
    {
        // Reloads this scene, and player_color keeps its value because it is static.
        SceneManager.LoadScene("SelectColor");
    }

    /// <summary>
    /// 次の表示
    /// </summary>
    public void GetNextButtonDown()
    {
        // Wraps from 5 to 0, so paging forward from the last entry returns to the first.
        player_color++;
        if (player_color > 5)
        {
            player_color = 0;
        }
        DispImage(player_color);
        MoneyText.GetComponent<Text>().text = money[player_color] + "M" ;
        
    }

    /// <summary>
    /// 前の表示
    /// </summary>
    public void GetBeforeButtonDown()
    {
        // Wraps from 0 to 5.
        player_color--;
        if (player_color < 0)
        {
            player_color = 5;
        }
        DispImage(player_color);
        MoneyText.GetComponent<Text>().text = money[player_color] + "M";
    }



    /// <summary>
    /// 表示する宝石を見せる
    /// </summary>
    /// <param name="color"></param>
    private void DispImage(int color)
    {
        // The index must be 0 to 5 to read open_image_path, and the paging buttons keep it there.
        Select_Target.GetComponent<Image>().sprite = Resources.Load<Sprite>(open_image_path[color]);
    }




}
