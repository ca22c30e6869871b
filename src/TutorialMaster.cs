/*
 * Runs a scripted tutorial for the card game. It deals 40 cards into eight piles of five, then
 * steps through tutorial messages chosen by the static pair progress and click_count. Update calls
 * GameInit once while IsInit is set. After that, each frame it shows
 * message[progress][click_count], moves FingerImage and toggles TouchImage using tables of the
 * same shape, and reapplies the pile and hand layout through UpdateStatus. OnClick advances
 * click_count and rolls it into the next progress row, ignoring clicks on steps where the player
 * must act. The static PlayerDig and SoilPreparation move cards between the shared static piles
 * and hands, and at progress 1 the enemy takes the top card of pile 3 once.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class TutorialMaster : MonoBehaviour
{
    /// <summary>
    /// Instantiated once per card in GameInit, so the prefab must carry a Card component: every
    /// card's setup goes through GetComponent&lt;Card&gt;().
    /// </summary>
    public GameObject CardPrefab;
    /// <summary>
    /// These scene objects are found by name in GameInit and stay null until then, which is why
    /// Update runs GameInit before writing to any of them.
    /// </summary>
    GameObject MessageImage;
    GameObject MessageText;
    GameObject TouchImage;
    GameObject FingerImage;

    //ゲーム状態処理
    public enum GameState
    {
        GameStart,
        RoundStart,
        PlayerActionStart,
        PlayerAction,
        PlayerActionEnd,
        EnemyActionStart,
        EnemyAction,
        EnemyActionEnd,
        EndJudgment,
        GameEnd
    };

    /// <summary>
    /// Static fields keep their values across scene loads, so GameInit has to reset progress,
    /// click_count, the piles and both hands explicitly.
    /// </summary>
    public static GameState status = GameState.GameStart;

    //カードの色処理
    const int black = 0;
    const int red = 1;
    const int blue = 2;
    const int yellow = 3;
    const int green = 4;
    const int white = 5;

    GameObject PlayerNameText;
    GameObject EnemyNameText;
    GameObject PlayerTurnText;
    GameObject EnemyTurnText;
    GameObject RoundInfoText;
    public int round;
    GameObject CostInfoText;
    GameObject PlayerMoneyText;
    GameObject EnemyMoneyText;

    /// <summary>
    /// Static, so it survives scene loads; Update clears it before calling GameInit, so
    /// initialisation happens once each time the flag is true.
    /// </summary>
    public static bool IsInit = true;
    /// <summary>
    /// PlayerDig subtracts this from player_money and ActionDig from enemy_money; it starts at 0,
    /// and GameInit resets neither it nor the money fields.
    /// </summary>
    public static int cost = 0;
    public static int player_money = 1000;
    public static int enemy_money = 1000;
    public static int player_color = 0;
    public static int enemy_color = 0;
    public bool isFirstAction = true;

    /// <summary>
    /// GameInit fills this in card order. The six image groups hold 12+5+5+5+5+8 = 40 entries,
    /// exactly this array's length, and the push loop reads all 40 slots.
    /// </summary>
    public GameObject[] card_list = new GameObject[40];
	/// <summary>
	/// Eight piles, one per yama_position entry, where the top of each stack is the card lying on
	/// top of that pile; GameInit replaces every stack, dropping cards from any earlier run.
	/// </summary>
	public static Stack<GameObject>[] yama_info = { new Stack<GameObject>(),
                                                    new Stack<GameObject>(),
                                                    new Stack<GameObject>(),
                                                    new Stack<GameObject>(),
                                                    new Stack<GameObject>(),
                                                    new Stack<GameObject>(),
                                                    new Stack<GameObject>(),
                                                    new Stack<GameObject>()};
	/// <summary>
	/// UpdateStatus lays both hands out into eight position slots by list order, so neither list
	/// may hold more than eight cards.
	/// </summary>
	public static List<GameObject> player_list = new List<GameObject>();
	public static List<GameObject> enemy_list = new List<GameObject>();

	/// <summary>
	/// Local-space hand slots (the tweens use isLocal); slot i holds the i-th card of player_list.
	/// </summary>
	Vector3[] player_card_position = { new Vector3(-1.15f, 2.2f, -6.05f),
                                        new Vector3(-0.51f, 2.2f, -6.05f),
                                        new Vector3(-2.17f, 2.2f, -6.05f),
                                        new Vector3(3.92f, 2.2f, -6.05f),
                                        new Vector3(-1.27f, 2.2f, -8.09f),
                                        new Vector3(-0.45f, 2.2f, -8.09f),
                                        new Vector3(2.13f, 2.2f, -8.09f),
                                        new Vector3(3.77f, 2.2f, -8.09f)
                                      };
	/// <summary>
	/// ActionDig takes slot enemy_list.Count before the card is added, so a new enemy card lands in
	/// the next free slot, the same one UpdateStatus later gives it.
	/// </summary>
	Vector3[] enemy_card_position = { new Vector3(-5.0f, 2.2f, 7.88f),
                                        new Vector3(-3.46f, 2.2f, 7.88f),
                                        new Vector3(-1.9f, 2.2f, 7.88f),
                                        new Vector3(-0.3f, 2.2f, 7.88f),
                                        new Vector3(-5.0f, 2.2f, 5.14f),
                                        new Vector3(-3.46f, 2.2f, 5.14f),
                                        new Vector3(-1.9f, 2.2f, 5.14f),
                                        new Vector3(-0.3f, 2.2f, 5.14f)
                                      };

    /// <summary>
    /// Position of each pile's bottom card; GameInit raises each further card in a pile by 0.2 in
    /// y.
    /// </summary>
    Vector3[] yama_position = {new Vector3(-3.05f,2.24f,2.11f),
                               new Vector3(-0.08f,2.24f,2.11f),
                               new Vector3(3.18f,2.24f,2.11f),
                               new Vector3(-3.9f,2.24f,-0.51f),
                               new Vector3(4.2f,2.24f,-0.51f),
                               new Vector3(-3.3f,2.24f,-3f),
                               new Vector3(-0.13f,2.24f,-3f),
                               new Vector3(3.21f,2.24f,-3f)
                              };

    //カードの画像
    string[] open_image_path = { "0","1","2","3","4","5"};
	/// <summary>
	/// Maps group index i in GameInit to a colour code; with black to white defined as 0 to 5 this
	/// is the identity, and it needs one entry per open_image_path entry.
	/// </summary>
	int[] open_color = { black, red, blue, yellow, green, white };
    /// <summary>
    /// Each row lists the back images for one open-colour group, and the row lengths (12,5,5,5,5,8)
    /// set how many cards each group gets. The isRed to isWhite tables must have rows of exactly
    /// these lengths, because GameInit reads them with the same [i][j].
    /// </summary>
    string[][] close_image_path =
    {
        new string[] {"00", "10", "20", "30", "40", "50", "12", "13", "14", "23", "24", "34"},
        new string[] {"00", "10", "12", "13", "14"},
        new string[] {"00", "20", "12", "23", "24"},
        new string[] {"00", "30", "13", "23", "34"},
        new string[] {"00", "40", "14", "24", "34"},
        new string[] {"00", "50", "12", "13", "14", "23", "24", "34"}
    };

    //カードの鑑定情報
    bool[][] isRed =
    {
         new bool[] {true,true,false,false,false,false,true,true,true,false,false,false},
         new bool[] {true,true,true,true,true},
         new bool[] {true,false,true,false,false},
         new bool[] {true,false,true,false,false},
         new bool[] {true,false,true,false,false},
         new bool[] {true,false,true,true,true,false,false,false}
    };

    bool[][] isBlue =
    {
        new bool[] {true,false,true,false,false,false,true,false,false,true,true,true },
        new bool[] {true,false,true,false,false },
        new bool[] {true, true,true,true,true },
        new bool[] {true,false,false,true,false },
        new bool[] {true,false,false,true,false },
        new bool[] {true,false,true,false,false,true,true,false }
    };

    bool[][] isYellow =
    {
        new bool[] {true,false,false,true,false,false,false,true,false,true,false,true },
        new bool[] {true,false,false,true,false },
        new bool[] {true,false,false,true,false },
        new bool[] {true, true,true,true,true },
        new bool[] {true,false,false,false,true },
        new bool[] {true,false,false,true,false,true,false,true}
    };

    bool[][] isGreen =
    {
        new bool[] {true,false,false,false,true,false,false,false,true,false,true,true },
        new bool[] {true,false,false,false,true },
        new bool[] {true,false,false,false,true },
        new bool[] {true,false,false,false,true },
        new bool[] {true, true,true,true,true },
        new bool[] {true,false,false,false,true,false,true,true }
    };

    bool[][] isWhite =
    {
        new bool[] {true,false,false,false,false,true,true,true,true,true,true,true },
        new bool[] {true,false,true,true,true },
        new bool[] {true,false,true,true,true },
        new bool[] {true,false,true,true,true },
        new bool[] {true,false,true,true,true },
        new bool[] {true, true,true,true,true,true,true,true}
    };

    //チュートリアル処理
    public static int progress = 0;
    public static int click_count = 0;
    /// <summary>
    /// Tutorial steps indexed [progress][click_count]. Update reads finger_position and
    /// IsTouchActive with the same indexes every frame, so their row lengths must match these
    /// (4,5,3,4).
    /// </summary>
    string[][] message =
    {
        new string[] {"まずは山の宝石を\n『発掘』してみよう", "「発掘」したい宝石を\n手前にドラッグしてね\n", "「発掘」した宝石は\nタップすると反転するよ\n", "残念ながら\nターゲットの宝石\nじゃなかったね" },
        new string[] {"相手も\n「発掘」したね\n","次は相手の宝石を\n「鑑定」してみよう\n","「鑑定」したい宝石を\nダブルタップしてみよう","「鑑定」した宝石の\n正体が判明したね\n","「鑑定」した宝石も\nタップすると反転するよ\n"},
        new string[] {"次は山を\n「整地」してみよう\n","「整地」したい山を\nダブルタップしてね","「整地」した山の\n一番上の宝石が\n変わったね"},
        new string[] {"最後に自分の宝石を\n山に戻す\n「埋蔵」をしてみよう","「鑑定」された宝石は\n「埋蔵」できないから\n注意してね","「埋蔵」したい山に\nドラッグしてみよう\n","「埋蔵」した宝石が\n山の一番上に移動したね\n"}
    };

    //Fingerの移動位置
    Vector3[][] finger_position =
    {
        new Vector3[] {new Vector3(149f,223,0), new Vector3(149f,223,0), new Vector3(149f,223,0),new Vector3(149f,223,0) },
        new Vector3[] {new Vector3(-309f,399,0),new Vector3(-313,-446,0),new Vector3(149f,223,0),new Vector3(149f,223,0),new Vector3(149f,223,0)},
        new Vector3[] {new Vector3(149f,223,0),new Vector3(-288,-259,0),new Vector3(-288,-259,0)},
        new Vector3[] {new Vector3(149f,223,0), new Vector3(149f,223,0),new Vector3(149f,223,0),new Vector3(149f,223,0)}
    };

    //タッチ操作の発行可否
    bool[][] IsTouchActive =
    {
        new bool[] { true, false, false, true },
        new bool[] { true, true, false, true, false},
        new bool[] { false, false, true },
        new bool[] { true,  true, false, true  }
    };

    //画像の表示非表示
    bool[][] IsImageActive =
    {
        new bool[] {false,false,false,false },
        new bool[] {false,false,false,false,false },
        new bool[] {false,false,false },
        new bool[] {false,false,false }
    };

    //簡易的な敵の行動判定
    //プレイヤーが行ったかどうかで続けて行動。順番は固定。
    bool[] IsEnemyAction = new bool[3];

    // Use this for initialization
	void Start ()
    {
	}

    // Update is called once per frame
    void Update()
    {
        // This must come first: GameInit looks up every scene object the rest of Update writes to.
        if (IsInit)
        {
            IsInit = false;
            GameInit();
        }


        //リザルトゲーム画面に移行した際は、情報を表示しない
        if (progress >= 4)
        {
            // message has four rows, so progress 4 would index past it; returning here leaves the
            // last step on screen while OnClick handles progress 4.
            return;
        }

        //最初はここで情報を初期化
        if((progress == 0 && click_count==0))
        {
            // Step 0,0 writes the fixed round-one display, replacing the money text GameInit set
            // from the money fields.
            RoundInfoText.GetComponent<Text>().text = "第 1 R";
            CostInfoText.GetComponent<Text>().text = 50 + "M";
            PlayerMoneyText.GetComponent<Text>().text = "1000M";
            EnemyMoneyText.GetComponent<Text>().text = "1000M";
        }

        //資金の表示
        if (progress == 0 && click_count == 2)
        {
            // A fixed 950M, which is 1000 minus the displayed 50M cost, rather than a value read
            // from player_money.
            PlayerMoneyText.GetComponent<Text>().text = "950M";
        }


        //プレイヤーが行動したら敵の行動を開始
        if (progress == 1 && click_count == 0 && !IsEnemyAction[0])
        {
            // Update sees this state every frame until the next click, so IsEnemyAction[0] limits
            // the enemy's draw from pile 3 to once; Pop throws if that pile is empty.
            GameObject card = yama_info[3].Pop();
            // ActionDig must run before Add, because it uses enemy_list.Count as the slot; with no
            // enemy cards yet, the card goes to slot 0.
            ActionDig(card);
            enemy_list.Add(card);
            IsEnemyAction[0] = true;

        }

        // Reapplied every frame so pile tops and both hands follow any change PlayerDig,
        // SoilPreparation or the enemy draw makes to the collections.
        UpdateStatus();

        //2Round目
        if (progress == 5 && click_count== 1)
        {
            RoundInfoText.GetComponent<Text>().text = "第 2 R" ;
            CostInfoText.GetComponent<Text>().text = 100 + "M";
            EnemyMoneyText.GetComponent<Text>().text = "950M";
        }

        //プレイヤーが行動したら敵の行動を開始
        if (progress == 7 && click_count == 0 && !IsEnemyAction[1])
        {
            GameObject card = yama_info[3].Pop();
            ActionDig(card);
            enemy_list.Add(card);
            IsEnemyAction[1] = true;

        }
        UpdateStatus();

        //3Round目
        if (progress == 7 && click_count == 1)
        {
            RoundInfoText.GetComponent<Text>().text = "第 3 R";
            CostInfoText.GetComponent<Text>().text = 120 + "M";
            EnemyMoneyText.GetComponent<Text>().text = "850M";
        }

        //プレイヤーが行動したら敵の行動を開始
        if (progress == 9 && click_count == 0 && !IsEnemyAction[2])
        {
            GameObject card = yama_info[3].Pop();
            ActionDig(card);
            enemy_list.Add(card);
            IsEnemyAction[2] = true;

        }
        UpdateStatus();

        //4Round目
        if (progress == 9 && click_count == 1)
        {
            RoundInfoText.GetComponent<Text>().text = "第 4 R";
            CostInfoText.GetComponent<Text>().text = 30 + "M";
            EnemyMoneyText.GetComponent<Text>().text = "730M";
        }

        //リザルト画面へ
        if(progress == 10)
        {
            //2枚も別々で表示しなくて良くなるように
            MessageImage.GetComponent<Image>().sprite =  Resources.Load<Sprite>("チュートリアル");
            MessageImage.GetComponent<RectTransform>().sizeDelta = new Vector2(300,600);
        }

        //テキストの表示
        MessageText.GetComponent<Text>().text = message[progress][click_count];


        //Fingerの移動
        FingerImage.transform.position = finger_position[progress][click_count];
        // A new three-second local-space MoveTo toward the current step's entry is started on
        // every frame.
        float x = finger_position[progress][click_count].x;
        float y = finger_position[progress][click_count].y;
        float z = finger_position[progress][click_count].z;
        iTween.MoveTo(FingerImage, iTween.Hash("x", x, "y", y, "z", z, "time", 3.0f, "isLocal", true));


        //タッチの発行
        TouchImage.SetActive(IsTouchActive[progress][click_count]);
    }

    //プレイヤーの行動処理
    public static void PlayerDig(int index)
    {
        // Static, so it can be called without an instance. It moves the top card of pile index
        // into the player's hand and charges the current cost. Pop throws
        // InvalidOperationException on an empty pile. The card is not positioned here;
        // UpdateStatus places it by its list position.
        Debug.Log("deigindex" + index);
        player_list.Add(yama_info[index].Pop());
        player_money -= cost;
    }

    //敵の行動処理
    void ActionDig(GameObject card)
    {
        // The caller must add the card to enemy_list only after this call, since the slot is the
        // current count. The Card gets status 2, its slot index and its target position before
        // Dig; the card then tweens there over 3 seconds with ActionEnd named as the completion
        // callback.
        float x = enemy_card_position[enemy_list.Count].x;
        float y = enemy_card_position[enemy_list.Count].y;
        float z = enemy_card_position[enemy_list.Count].z;
        Card ca = card.GetComponent<Card>();
        ca.status = 2;
        ca.card_index = enemy_list.Count;
        ca.cardPos = new Vector3(x, y, z);
        ca.Dig();
        iTween.MoveTo(card, iTween.Hash("x", x, "y", y, "z", z, "time", 3.0f, "isLocal", true,"oncomplete","ActionEnd"));
        // Charges the enemy the same static cost that PlayerDig charges the player.
        enemy_money -= cost;
    }

    //整地処理
    public static void SoilPreparation(int yama_index)
    {
        // Moves a pile's top card to the bottom and shifts the others up one place. With A at the
        // bottom and E on top: E is popped, then D, C, B and A go into list in that order, leaving
        // y at A's height. E is pushed at that height with yama_index2 0; the reversed list A, B,
        // C, D follows in 0.2 steps with yama_index2 1 to 4, so D becomes the new top.
        GameObject card = yama_info[yama_index].Pop();//一番上のカード
        List<GameObject> list = new List<GameObject>(); //その下にあるカードを一時的にためておくリスト
        // If the pile holds only the top card, the loop below never runs and y stays 0.
        float y = 0.0f;//カードの設置位置

        //一番上のカード以外をリストに退避させる
        while (yama_info[yama_index].Count > 0)
        {
            GameObject temp_card = yama_info[yama_index].Pop();//一番上のカードを取得
            y = temp_card.transform.position.y;//カードの設置位置
            Debug.Log("整地前：" + temp_card.GetComponent<Card>().yama_index2 + ":" + temp_card.GetComponent<Card>().close);
            list.Add(temp_card);
        }


        int yama_index2 = 0;//他の下に敷くカードの位置に関する情報

        //カードの移動
        iTween.MoveTo(card, iTween.Hash("y", y, "time", 3));//座標

        //カードの内容情報
        Card ca = card.GetComponent<Card>();
        // The moved card is no longer on top; UpdateStatus sets IsTop on the new top card.
        ca.IsTop = false;
        ca.yama_index2 = yama_index2;
        // The point the card moves to, as in GameMaster.
        ca.cardPos = new Vector3(card.transform.position.x, y, card.transform.position.z);
        ca.SoilPreparation();
        // Pushed first so that it ends at the bottom of the stack.
        yama_info[yama_index].Push(card);

        // list was filled from just under the top downward; reversing it puts the bottom card
        // first, so the pushes rebuild the original order above the moved card.
        list.Reverse();


        //他のカードもついでに移動させる
        foreach (GameObject temp_card in list)
        {
            yama_index2++;//1枚したのでカウント
            y += 0.2f;//高さをカード一枚分あげる
            //カードの移動
            iTween.MoveTo(temp_card, iTween.Hash("y", y, "time", 3));//座標

            //カードの内容情報
            Card ca2 = temp_card.GetComponent<Card>();
            ca2.yama_index2 = yama_index2;
            // Only y changes in these tweens, so cardPos keeps the card's current x and z.
            ca2.cardPos = new Vector3(temp_card.transform.position.x, y, temp_card.transform.position.z);
            yama_info[yama_index].Push(temp_card);
        }
    }
 
    //ラウンドの開始処理
    void StartRound()
    {
        round++;
        RoundInfoText.GetComponent<Text>().text = "第 "+ round + " R";
        cost = Random.Range(3, 13) * 10;
        CostInfoText.GetComponent<Text>().text =cost + "M"; 
    }

    //ゲーム終了判定
    bool IsEndGame()
    {
        if (round > 30)
        {
            return true;
        }

        if (player_list.Count == 8 || enemy_list.Count == 8)
        {
            return true;
        }

        if (player_money <= 0 || enemy_money <= 8)
        {
            return true;
        }

        for (int i = 0; i < yama_info.Length; i++)
        {
            if (yama_info[i].Count == 0)
            {
                return true;
            }
        }

        return false;
    }


    public static void PlayerActionEnd()
    {
        status = GameState.PlayerActionEnd;
    }

    void ActionEnd()
    {
    }

    void UpdateStatus()
    {
        // Derives card state from the collections. Each non-empty pile's top gets status 0 and
        // IsTop, player cards get status 1 and enemy cards status 2. Hand cards are tweened over
        // one second to the slot matching their list position. Cards below a pile's top are not
        // touched here.
        for (int i = 0; i < yama_info.Length; i++)
        {
            if (yama_info[i].Count > 0)
            {
                GameObject card = yama_info[i].Peek();
                Card ca = card.GetComponent<Card>();
                ca.status = 0;
                ca.IsTop = true;
            }
        }

        // Slots follow list order, so removing a card from the middle of a hand moves every later
        // card one slot left on the next call.
        int index = 0;
        foreach (GameObject card in player_list)
        {
            Card ca = card.GetComponent<Card>();
            ca.status = 1;
            ca.IsTop = false;
            iTween.MoveTo(card, iTween.Hash("x", player_card_position[index].x, "y", player_card_position[index].y, "z", player_card_position[index].z, "time", 1.0f, "isLocal", true));
            ca.cardPos = player_card_position[index];
            index++;
        }
        index = 0;
        foreach (GameObject card in enemy_list)
        {
            Card ca = card.GetComponent<Card>();
            ca.status = 2;
            ca.IsTop = false;

            iTween.MoveTo(card, iTween.Hash("x", enemy_card_position[index].x, "y", enemy_card_position[index].y, "z", enemy_card_position[index].z, "time", 1.0f, "isLocal", true));
            ca.cardPos = enemy_card_position[index];
            index++;
        }
    }

    public void OnClick()
    {
        //プレイヤーが行動途中のメッセージはスキップする
        if (progress == 0)
        {
            // Clicks do nothing on steps where the player acts on the board: progress 0 steps 1
            // and 2, progress 1 steps 2 and 4, progress 2 step 1, and progress 3 step 2.
            if (click_count == 1 || click_count == 2)
            {
                return;
            }
        }

        //プレイヤーが行動途中のメッセージはスキップする
        if (progress == 1)
        {
            if (click_count == 2 || click_count == 4)
            {
                return;
            }
        }

        //プレイヤーが行動途中のメッセージはスキップする
        if (progress == 2)
        {
            if (click_count == 1)
            {
                return;
            }
        }

        //プレイヤーが行動途中のメッセージはスキップする
        if (progress == 3)
        {
            if (click_count == 2)
            {
                return;
            }
        }

        //最後のメッセージをクリックしたらMypageへ
        if(progress == 4)
        {
            // progress becomes 4 when the last message of row 3 is clicked past, so the click
            // after that loads the MyPage scene.
            SceneManager.LoadScene("MyPage");
            return;
        }
        
        click_count++;
        // Rolls into the next row once click_count runs past the current one: progress 0 has four
        // messages, so the click at step 3 makes click_count 4, which moves to progress 1, step 0.
        if (message[progress].Length <= click_count)
        {
            progress++;
            click_count = 0;
        }
    }
    
    public void GameInit()
    {
        Debug.Log("INIT");
        // Resets the static tutorial state and rebuilds the deck; money, cost, round and IsInit
        // keep their values.
        progress = 0;
        click_count = 0;
        MessageText = GameObject.Find("MessageText");
        MessageImage = GameObject.Find("Image");
        TouchImage  = GameObject.Find("TouchImage");
        FingerImage = GameObject.Find("FingerImage");
        // FingerImage starts at the origin and is tweened to the current step's entry from the
        // first frame on.
        FingerImage.transform.position = new Vector3(0, 0, 0);
        status = GameState.GameStart;
        for (int i = 0; i < yama_info.Length; i++)
        {
            // New stacks and lists are needed because the statics still hold references from any
            // earlier run.
            yama_info[i] = new Stack<GameObject>();
        }
        player_list = new List<GameObject>();
        enemy_list = new List<GameObject>();

        //初期化
        List<GameObject> red_list = new List<GameObject>();
        List<GameObject> blue_list = new List<GameObject>();
        player_color = red;
        enemy_color = blue;
        PlayerNameText = GameObject.Find("PlayerNameText");
        // PlayerPrefs.GetString gives an empty string if USER_NAME was never saved.
        PlayerNameText.GetComponent<Text>().text = PlayerPrefs.GetString("USER_NAME");//プレイヤー名を取得
        PlayerNameText.GetComponent<Text>().color = new Color(1, 0, 0);
        RoundInfoText = GameObject.Find("RoundInfoText");
        CostInfoText = GameObject.Find("CostInfoText");//  消費ポイント
        PlayerTurnText = GameObject.Find("PlayerTurnText");
        EnemyTurnText = GameObject.Find("EnemyTurnText");
        PlayerMoneyText = GameObject.Find("PlayerMoneyText");
        EnemyMoneyText = GameObject.Find("EnemyMoneyText");
        PlayerMoneyText.GetComponent<Text>().text = player_money + "M";
        EnemyMoneyText.GetComponent<Text>().text = enemy_money + "M";
        PlayerTurnText.GetComponent<Text>().text = "先手";
        EnemyTurnText.GetComponent<Text>().text = "後手";

        
        
        int index = 0;


        // Creates one card per close_image_path entry in group order: group i sets the open colour
        // and front image, and entry j sets the back image and the colour flags.
        for(int i = 0; i < open_image_path.Length; i++)
        {
            for (int j = 0; j < close_image_path[i].Length; j++)
            {
                if (close_image_path[i][j] == string.Empty) { continue; }


                GameObject card= Instantiate(CardPrefab);
                Card ca = card.GetComponent<Card>();
                card_list[index] = card;
                ca.index = index;
                ca.open_color = open_color[i];
                ca.isRed = isRed[i][j];
                ca.isBlue = isBlue[i][j];
                ca.isYellow = isYellow[i][j];
                ca.isGreen = isGreen[i][j];
                ca.isWhite = isWhite[i][j];
                // Resources.Load with an as-Texture cast gives null when no texture of that name
                // exists under Resources.
                ca.open = Resources.Load(open_image_path[i]) as Texture;//表画像
                ca.close = Resources.Load(close_image_path[i][j]) as Texture;//裏画像
                ca.unconfirmed = Resources.Load("99") as Texture;//未鑑定画像
                ca.open_image_path = open_image_path[i];//表画像
                ca.close_image_path = close_image_path[i][j];//裏画像
                // Five cards per pile in creation order: index 12 goes to pile 2 at height 2 × 0.2
                // = 0.4, so y = 2.24 + 0.4 = 2.64 and yama_index2 = 2.
                int yama_index = index / 5;//カードは5枚ごとに山に追加
                float height = index % 5 * 0.2f;  //カードは0.2ごとに高さを変更していく
                float x = yama_position[yama_index].x;
                float y = yama_position[yama_index].y+height;
                float z = yama_position[yama_index].z;
                ca.status = 0;
                ca.yama_index1 = yama_index;
                ca.yama_index2 = index%5;
                card.transform.position= new Vector3(x, y,z);
                ca.cardPos = card.transform.position;
                index++;
            }
        }

        //リストに入れる
        for (int i = 0; i < card_list.Length; i++)
        {
            // Pushing in index order puts the card with i % 5 == 4 last in each pile, so it is the
            // stack top and the only card flagged IsTop here.
            yama_info[i / 5].Push(card_list[i]);
            Card ca = card_list[i].GetComponent<Card>();
            if (i % 5 == 4)
            {
                ca.IsTop = true;
            }
        }
    }

}
