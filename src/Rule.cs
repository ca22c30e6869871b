/*
 * Steps a rules explanation scene through groups of text lines, one click at a time, and swaps the
 * pictures and sounds that go with each line. OnClick only moves the two static counters: progress
 * picks the group and its title, and click_count picks the line within that group. Update reads
 * both counters every frame and rebuilds the text and images from them. Start must run first,
 * because it resets both counters and finds every UI object before hiding any. Once progress
 * passes the last group, Update leaves for the tutorial game or for MyPage, depending on whether
 * the FirstExec key exists.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class Rule : MonoBehaviour
{

    /// <summary>
    /// Index of the current group in message and title. It is static, so it keeps its value if this
    /// scene loads again, and Start clears it.
    /// </summary>
    public static int progress = 0;
    /// <summary>
    /// Index of the line within message[progress]. OnClick sets it back to 0 whenever progress
    /// moves on.
    /// </summary>
    public static int click_count = 0;

    private GameObject TitleText;
    private GameObject MessageText;
    private GameObject ActionText;
    private GameObject InputField;
    private GameObject BackMyPage;
    private GameObject MainImage;
    private GameObject ActionImage;
    /// <summary>
    /// The slots are found by name as CardImage1 to CardImage17. The progress 3 step uses slot 2
    /// and fills up to twelve more from slot 5, so the array needs at least 17 entries.
    /// </summary>
    private GameObject[] CardImage = new GameObject[17];

    /// <summary>
    /// Holds one title per message group, so the two arrays must keep the same length. The trailing
    /// empty title is shown with the closing group.
    /// </summary>
    private string[] title = { "1.『Fake Digger』", "2.ターゲット宝石", "3.ボーナス条件", "4.宝石と山", "5.勝利条件", "6.ゲーム開始時", "7.アクション", "8.ゲーム終了条件","" };

    /// <summary>
    /// Each inner array is one group, read in order by progress. Update chooses pictures by
    /// click_count within groups 1 to 6, so adding or removing a line there also shifts which
    /// picture shows.
    /// </summary>
    private string[][] message = new string[][] {
            new string[] {"宝石発掘バトル\n『FakeDigger』\nについて説明するね", "2人の『Digger』が\n宝石を発掘して\n獲得した賞金を\n競うゲームだよ"},
            new string[] {"最初にターゲットに\nする宝石を選ぶんだ\n", "ゲーム終了時に\nターゲットの宝石を\n持っていると\n賞金が獲得できるんだ", "赤、青、黄、緑の\n宝石は\n獲得賞金+200M\n" ,"白の宝石は\n獲得賞金+100M\n" ,"黒の宝石は\n獲得賞金-200Mの\nペナルティになるから\n注意してね"},
            new string[] {"黒以外の5種類を\n集めることができれば\n獲得賞金+1000M\nのボーナス", "いずれかの色を5個\n集めることができれば\n獲得賞金+2000M\nのボーナス"},
            new string[] {"黒の宝石は\n全部で12個あって\n発掘前は下のような\n模様になっているよ", "赤の宝石は\n全部で5個あって\n発掘前は下のような\n模様になっているよ","青の宝石は\n全部で5個あって\n発掘前は下のような\n模様になっているよ","黄の宝石は\n全部で5個あって\n発掘前は下のような\n模様になっているよ","緑の宝石は\n全部で5個あって\n発掘前は下のような\n模様になっているよ","白の宝石は\n全部で8個あって\n発掘前は下のような\n模様になっているよ", "全部で40個の宝石が\n8つの山に5個ずつ\n埋められているんだ"},
            new string[] {"ゲーム開始時に\n1000Mが\n発掘資金として\n支給されるよ", "発掘資金+獲得賞金が\n多い方が\n勝者になるんだ", "同額の場合は\n『特別ルール』が適用\nされて、次の順番で\n判定されるよ", "1.ターゲット宝石数\n2.黒の宝石数(少ない)\n3.同数の場合は\n『先手』"},
            new string[] {"どちらが先手に\nなるかは\nランダムに\n決定されるよ", "ラウンド開始時に\n発掘するコストが\nランダム(30〜120M)に決定されるよ", "発掘コストが\n決まったら\n先手Diggerから\nアクションしていくよ", "自分のターンにできる\n全4アクションから\n1つ選んでね"},
            new string[] {"山を選んで\n一番上の宝石を\n自分の物にできるよ", "そのラウンドの\n発掘コストを\n支払うことになるよ", "相手の宝石を\n1つ選んで\n『鑑定済』に\nすることができるよ", "自分の宝石は\n『鑑定』しなくても\n見ることができるよ", "自分の宝石を\n1つ選んで\n山の一番上に\n戻すことができるよ", "1つだけ条件があって\n『鑑定済』の宝石は\n山に戻すことが\nできないんだ", "山を選んで\n一番上の宝石を\n一番下に移動させる\nことができるよ"},
            new string[] {"ゲームの終了条件は\n4つあるんだ\n", "1.規定ラウンド\n30Rが終了\n", "2.いずれかの山の\n宝石が0になる\n", "3.どちらかの宝石が\n8個になる\n", "4.どちらかの\n発掘資金が\n0Mになる\n"},
            new string[] {"以上になるけど\nこれでルールが\nわかったかな？\n", "ルールがわかったら\n実際に遊んでみよう♪\n"}
        };


    private AudioSource sound01;
    private AudioSource sound02;
    private AudioSource sound03;
    private AudioSource sound04;

    /// <summary>
    /// Holds one flag per action sound, so each sound plays once when its lines first appear
    /// instead of on every frame. The flags start false with each new instance of the component.
    /// </summary>
    private bool[] IsActionSound = new bool[4];

    void Start()
    {
        // Both counters are static and would otherwise resume where a previous visit to this scene
        // stopped.
        progress = 0;
        click_count = 0;
        InputField = GameObject.Find("InputField");
        // The field is found first and hidden afterwards, because GameObject.Find does not return
        // inactive objects.
        InputField.SetActive(false);
        BackMyPage = GameObject.Find("BackMyPage");

        MessageText = GameObject.Find("MessageText");
        TitleText = GameObject.Find("TitleText");
        ActionText = GameObject.Find("ActionText");
        ActionText.GetComponent<Text>().text = string.Empty;

        ActionImage = GameObject.Find("ActionImage");
        ActionImage.SetActive(false);

        MainImage = GameObject.Find("MainImage");

        // Each slot is hidden right after it is found, and Update turns on only the slots a line
        // needs.
        for (int i = 0; i < CardImage.Length; i++)
        {
            CardImage[i] = GameObject.Find("CardImage" + (i + 1));
            CardImage[i].SetActive(false);
        }

        //音源取得
        AudioSource[] audioSources = GetComponents<AudioSource>();
        // The sources are taken by their position in the component list. The object needs at least
        // four AudioSource components, in the order the four action steps play them.
        sound01 = audioSources[0];
        sound02 = audioSources[1];
        sound03 = audioSources[2];
        sound04 = audioSources[3];


    }

    void Update()
    {

        //最後のセリフまで到達したとき
        if (progress == message.Length)
        {
            //初回プレイ判定
            if (!PlayerPrefs.HasKey("FirstExec"))
            {
                //チュートリアルゲームへ
                TutorialMaster.IsInit = true;
                // With no FirstExec key, the tutorial flag is set before the tutorial game loads.
                // Otherwise the scene goes to MyPage.
                SceneManager.LoadScene("GameTutorial");
            }
            else
            {
                //マイページシーンへ遷移
                SceneManager.LoadScene("MyPage");
            }
            // The return is required, since past the last group both message[progress] and
            // title[progress] would be out of range.
            return;
        }

        //次のセリフへ
        MessageText.GetComponent<Text>().text = message[progress][click_count];
        // The text is rewritten every frame from the counters, so a click shows on the next frame.
        // For example, progress 0 with click_count 1 shows the second line of the first group
        // under the first title.
        TitleText.GetComponent<Text>().text = title[progress];

        //ターゲット宝石の説明まで行ったとき
        if (progress == 1)
        {
            // The name field stays hidden during this group.
            InputField.SetActive(false);
            if (click_count < 2)
            {
                CardImage[0].GetComponent<Image>().sprite = Resources.Load<Sprite>("1");
                CardImage[1].GetComponent<Image>().sprite = Resources.Load<Sprite>("2");
                CardImage[2].GetComponent<Image>().sprite = Resources.Load<Sprite>("5");
                CardImage[3].GetComponent<Image>().sprite = Resources.Load<Sprite>("3");
                CardImage[4].GetComponent<Image>().sprite = Resources.Load<Sprite>("4");
                for (int i = 0; i < 5; i++)
                {
                    CardImage[i].SetActive(true);
                }
            }
            else if (click_count == 2)
            {
                CardImage[2].SetActive(false);
            }
            else if (click_count == 3)
            {
                for (int i = 0; i < 5; i++)
                {
                    CardImage[i].SetActive(false);
                }
                CardImage[2].SetActive(true);
            }
            else if (click_count == 4)
            {
                CardImage[2].GetComponent<Image>().sprite = Resources.Load<Sprite>("0");
            }
        }

        //色の説明まで行ったとき
        if (progress == 2)
        {

            //認識できる5種類
            if (click_count == 0)
            {
                // The first line sets five different sprites. The next line sets the same five
                // slots to one shared sprite, relying on them still being active.
                CardImage[0].GetComponent<Image>().sprite = Resources.Load<Sprite>("1");
                CardImage[1].GetComponent<Image>().sprite = Resources.Load<Sprite>("2");
                CardImage[2].GetComponent<Image>().sprite = Resources.Load<Sprite>("5");
                CardImage[3].GetComponent<Image>().sprite = Resources.Load<Sprite>("3");
                CardImage[4].GetComponent<Image>().sprite = Resources.Load<Sprite>("4");
                for (int i = 0; i < 5; i++)
                {
                    CardImage[i].SetActive(true);
                }
            }
            else if (click_count == 1)
            {
                CardImage[0].GetComponent<Image>().sprite = Resources.Load<Sprite>("1");
                CardImage[1].GetComponent<Image>().sprite = Resources.Load<Sprite>("1");
                CardImage[2].GetComponent<Image>().sprite = Resources.Load<Sprite>("1");
                CardImage[3].GetComponent<Image>().sprite = Resources.Load<Sprite>("1");
                CardImage[4].GetComponent<Image>().sprite = Resources.Load<Sprite>("1");
            }
        }
        // 宝石の説明まで行ったとき
        if (progress == 3)
        {
            // Every slot is hidden on each frame, and then the current line's set is turned back
            // on. This keeps pictures from a line with more entries from lingering after a line
            // with fewer.
            for (int i = 0; i < 17; i++)
            {
                CardImage[i].SetActive(false);
            }

            if (click_count < 6)
            {
                string[] color = { "0", "1", "2", "3", "4", "5" };
                string[][] setsumei = { new string[] { "12", "13", "14", "23", "24", "34", "10", "20", "30", "40", "50", "00" },
                                    new string[]{"10","12","13","14","00"},
                                    new string[]{"20","12","23","24","00"},
                                    new string[]{"30","13","23","34","00"},
                                    new string[]{"40","14","24","34","00"},
                                    new string[]{"50","12","13","14","23","24","34","00"}
                                     };

                CardImage[2].GetComponent<Image>().sprite = Resources.Load<Sprite>(color[click_count]);
                CardImage[2].SetActive(true);
                for (int i = 0; i < setsumei[click_count].Length; i++)
                {
                    CardImage[i + 5].SetActive(true);
                    CardImage[i + 5].GetComponent<Image>().sprite = Resources.Load<Sprite>(setsumei[click_count][i]);
                }
            }
            else
            {
                // ActionImage is turned on here and left on. The next group only swaps its sprite
                // and size and never activates it itself.
                ActionImage.SetActive(true);
                ActionImage.GetComponent<Image>().sprite = Resources.Load<Sprite>("山");
            }



        }

        if (progress == 4)
        {
            // Holds one image name per line of this group, so it must match message[4] in length,
            // which is four.
            string[] ImageName = { "結果イメーシ1", "結果イメーシ1", "結果イメーシ2", "結果イメーシ2" };
            ActionImage.GetComponent<Image>().sprite = Resources.Load<Sprite>(ImageName[click_count]);
            ActionImage.GetComponent<RectTransform>().sizeDelta = new Vector2(300, 500);
        }

        if (progress == 5)
        {
            // Holds one image name per line, matching the four lines of message[5].
            string[] ImageName = {"PlayImage/発掘前", "PlayImage/鑑定前", "PlayImage/整地前", "PlayImage/埋蔵前" };
            ActionImage.GetComponent<Image>().sprite = Resources.Load<Sprite>(ImageName[click_count]);
            ActionImage.GetComponent<RectTransform>().sizeDelta = new Vector2(300, 500);
        }

        if (progress == 6)
        {
            // The main image is replaced by ActionImage at 500 by 500 until progress 7 restores
            // it.
            ActionImage.SetActive(true);
            MainImage.SetActive(false);
            ActionImage.GetComponent<RectTransform>().sizeDelta = new Vector2(500, 500);

            if (click_count < 2)
            {
                 ActionImage.GetComponent<Image>().sprite = Resources.Load<Sprite>("発掘");
                ActionText.GetComponent<Text>().text = "発掘";
                // Without this flag, the sound would restart on every frame that shows these
                // lines.
                if (!IsActionSound[0])
                {
                    sound01.PlayOneShot(sound01.clip);
                    IsActionSound[0] = true;
                }

            }
            else if (click_count < 4)
            {
                ActionImage.GetComponent<Image>().sprite = Resources.Load<Sprite>("鑑定");
                ActionText.GetComponent<Text>().text = "鑑定";
                if (!IsActionSound[1])
                {
                    sound02.PlayOneShot(sound02.clip);
                    IsActionSound[1] = true;
                }
            }
            else if (click_count < 6)
            {
                ActionImage.GetComponent<Image>().sprite = Resources.Load<Sprite>("埋蔵");
                ActionText.GetComponent<Text>().text = "埋蔵";
                if (!IsActionSound[2])
                {
                    sound03.PlayOneShot(sound03.clip);
                    IsActionSound[2] = true;
                }
             }
            else if (click_count < 7)
            {
                ActionImage.GetComponent<Image>().sprite = Resources.Load<Sprite>("整地");
                ActionText.GetComponent<Text>().text = "整地";
                if (!IsActionSound[3])
                {
                    sound04.PlayOneShot(sound04.clip);
                    IsActionSound[3] = true;
                }
                
            }
        }

        if(progress == 7)
        {
            // Undoes the action display from the previous group. The closing group keeps this
            // layout, because it sets nothing of its own.
            ActionImage.SetActive(false);
            MainImage.SetActive(true);
            ActionText.GetComponent<Text>().text = string.Empty;
        }


    }


    /// <summary>
    /// 説明文をクリックして進行する操作
    /// </summary>
    public void OnClick()
    {
        // For example, in group 0, which has two lines, a click at click_count 1 makes it 2. That
        // reaches the group length, so progress becomes 1 and click_count becomes 0.
        click_count++;
        //終了地点
        if (message[progress].Length <= click_count)
        {
            progress++;
            click_count = 0;
        }
    }

    /// <summary>
    /// マイページボタン
    /// </summary>
    public void GetMyPageButtonDown()
    {
        // Leaves at once, skipping any remaining lines and the first-play check in Update.
        SceneManager.LoadScene("MyPage");
    }
}
