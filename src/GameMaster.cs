/*
 * Runs a two-sided card-digging match in a Unity scene. Forty cards are dealt at random into eight
 * piles of five. On each turn a side digs the top card of a pile into its hand or levels a pile by
 * moving its top card to the bottom; the enemy can also bury one of its own cards or appraise one
 * of the player's. Update drives a state machine kept in the static status field: GameInit runs
 * once whenever IsInit is set, StartRound raises the round and draws the per-card cost, and the
 * enemy acts through one of nine coroutines chosen at init. The player's turn ends only when some
 * caller invokes PlayerActionEnd. After each turn UpdateStatus lays out the piles and hands again
 * and IsEndGame decides whether to stop; on GameEnd the held cards are copied into the static
 * result lists and the GameResult scene is loaded.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Holds this scene's references to UI objects and pile markers, plus the fixed tables that define
/// the deck. Piles, hands, money, cost, colors and status are static, so other scripts can read and
/// change them, and they stay readable after the GameResult scene is loaded.
/// </summary>
public class GameMaster : MonoBehaviour
{
    /// <summary>
    /// Update checks this every frame and clears it before calling GameInit, so each time it is set
    /// to true the full setup runs exactly once, on the next Update.
    /// </summary>
    public static bool IsInit = true;

    public static bool IsSelect = false;

    /// <summary>
    /// Update walks through these states in a fixed order. PlayerAction and EnemyAction are waiting
    /// states, left only through PlayerActionEnd or through the end of the enemy coroutine. This
    /// class never assigns ResultEnd.
    /// </summary>
    public enum GameState
    {
        GameStart,              // ゲームスタート
        RoundStart,             // ラウンドスタート
        PlayerActionStart,      // プレイヤーの行動開始
        PlayerAction,           // プレイヤーの行動中
        PlayerActionEnd,        // プレイヤーの行動終了
        EnemyActionStart,       // 敵の行動開始
        EnemyAction,            // 敵の行動中
        EnemyActionEnd,         // 敵の行動終了
        EndJudgment,            // 終了判定
        GameEnd,                // ゲーム終了
        ResultEnd,              // リザルト終了
    };

    /* 色の種類の定数 */
    private const int black = 0;
    /// <summary>
    /// These values double as indexes into the six-entry tables below and into the color arrays in
    /// EnemyAction_H and EnemyAction_I. Black, 0, is special in isTargetColor, which treats it as
    /// matching any card.
    /// </summary>
    private const int red = 1;
    private const int blue = 2;
    private const int yellow = 3;
    private const int green = 4;
    private const int white = 5;

    /// <summary>
    /// Instantiated forty times in GameInit, and GetComponent&lt;Card&gt; is called on every copy,
    /// so the prefab must carry a Card component.
    /// </summary>
    public GameObject CardPrefab;

    /* UIのGameObject */
    private GameObject PlayerNameText;
    private GameObject EnemyNameText;

    public static string player_name;
    public static string enemy_name;

    private GameObject PlayerImage;
    private GameObject EnemyImage;

    public static string player_image;
    public static string enemy_image;

    private GameObject PlayerTurnText;
    private GameObject EnemyTurnText;

    private GameObject RoundInfoText;

    /// <summary>
    /// StartRound increments this at the start of each round and IsEndGame compares it with
    /// MAX_ROUND. GameInit does not reset it, so counting starts from whatever value the field
    /// holds.
    /// </summary>
    public int round;

    private GameObject CostInfoText;

    private GameObject PlayerMoneyText;
    private GameObject EnemyMoneyText;

    /// <summary>
    /// The match stops when round equals this value and the side moving second has finished its
    /// turn.
    /// </summary>
    private const int MAX_ROUND = 30;

    /* プレイヤーの初期選択色 */
    public static int player_color = 0;

    /* 敵の初期選択色 */
    public static int enemy_color = 0;

    /* プレイヤーモードを先手か後手どっちにするか */
    public static bool isFirstAction = false;

    /* カード1枚分の値段 */
    public static int cost = 0;

    /* プレイヤーの初期所持金 */
    public static int player_money = 1000;

    /* 初期の敵の所持金 */
    public static int enemy_money = 1000;

    /// <summary>
    /// Slot i holds the card dealt to pile i / 5 at height i % 5. GameInit fills the slots at
    /// random and then deals them in index order, so the deck tables must supply exactly 40
    /// non-blank backs.
    /// </summary>
    public GameObject[] card_list = new GameObject[40];

    /* プレイヤーのカード場所 */
    private Vector3[] player_card_position = {
        new Vector3(-1.15f, 2.2f, -6.05f), new Vector3(0.51f, 2.2f, -6.05f), new Vector3(2.17f, 2.2f, -6.05f), new Vector3(3.80f, 2.2f, -6.05f),
        new Vector3(-1.15f, 2.2f, -8.09f), new Vector3(0.50f, 2.2f, -8.09f), new Vector3(2.17f, 2.2f, -8.09f), new Vector3(3.80f, 2.2f, -8.09f),
    };

    /* 敵のカードの場所 */
    private Vector3[] enemy_card_position = {
        new Vector3(-4.30f, 2.2f, 9.4f), new Vector3(-2.1f, 2.2f, 9.4f), new Vector3(0.1f, 2.20f, 9.4f), new Vector3(2.40f, 2.20f, 9.4f),
        new Vector3(-4.00f, 2.2f, 6.0f), new Vector3(-1.87f, 2.2f, 6.0f), new Vector3(0.22f, 2.84f, 5.34f), new Vector3(2.33f, 2.64f, 5.54f),
    };

    /* 山札の場所 */
    private Vector3[] yama_position = {
        new Vector3(-3.0f, 2.24f, 2.11f), new Vector3(0.0f, 2.24f, 2.11f), new Vector3(3.0f, 2.24f, 2.11f),
        new Vector3(-3.0f, 2.24f, -0.51f), new Vector3(3.0f, 2.24f, -0.51f),
        new Vector3(-3.0f, 2.24f, -3.0f), new Vector3(0.0f, 2.24f, -3.0f), new Vector3(3.0f, 2.24f, -3.0f),
    };

    /**
     * 金属のイメージ, 表側の情報
     **/
    private string[] open_image_path =
    {// 0-5
        "0", "1", "2", "3", "4", "5",
    };

    /// <summary>
    /// Row j of close_image_path and of isRed, isBlue, isYellow, isGreen and isWhite belongs to the
    /// face color open_color[j]. GameInit reads all of them with the same [j][k], so the rows must
    /// stay in this order and each bool row must be as long as its close_image_path row.
    /// </summary>
    private int[] open_color =
    {// 0-5
        black, red, blue, yellow, green, white
    };
    /**
     * 表の場合の画像のパス
     **/
    private string[][] close_image_path =
    {
        new string[] {// 4,0,1,1,1(12)
            "00", "10", "20", "30", "40", "50", "12", "13", "14", "23", "24", "34",
        },
        new string[] {// 1,1,0,0,0(5)
            "00", "10", "12", "13", "14",
        },

        new string[] {// 1,0,1,0,0(5)
            "00", "20", "12", "23", "24",
        },
        new string[] {// 1,0,1,0,0(5)
            "00", "30", "13", "23", "34",
        },
        new string[] {// 1,0,1,0,0(5)
            "00", "40", "14", "24", "34",
        },
        new string[] {// 1,0,1,1,1(8)
            "00", "50", "12", "13", "14", "23", "24", "34",
        }
    };

    /**
     * 表の場合の赤色の表示情報
     **/
    private bool[][] isRed =
    {
        new bool[] {// 4,0,1,1,1
            true, true, false, false, false, false,
            true, true, true, false, false, false
        },
        new bool[] {// 1,1,0,0,0
            true, true, true, true, true
        },
        new bool[] {// 1,0,1,0,0
            true, false, true, false, false
        },
        new bool[] {// 1,0,1,0,0
            true, false, true, false, false
        },
        new bool[] {// 1,0,1,0,0
            true, false, true, false, false
        },
        new bool[] {// 1,0,1,1,1
            true, false, true, true, true, false, false, false
        }
    };

    /**
     * 表の場合の青色の表示情報
     **/
    private bool[][] isBlue =
    {
        new bool[] {// 4,0,1,1,1
            true, false, true, false, false, false,
            true, false, false, true, true, true
        },
        new bool[] {// 1,1,0,0,0
            true, false, true, false, false
        },
        new bool[] {// 1,0,1,0,0
            true, true, true, true, true,
        },
        new bool[] {// 1,0,1,0,0
            true, false, false, true, false
        },
        new bool[] {// 1,0,1,0,0
            true, false, false, true, false
        },
        new bool[] {// 1,0,1,1,1
            true, false, true, false, false, true, true, false,
        }
    };

    /**
     * 表の場合の黄色表示情報
     **/
    private bool[][] isYellow =
    {
        new bool[] {// 4,0,1,1,1
            true, false, false, true, false, false,
            false, true, false, true, false, true
        },
        new bool[] {// 1,1,0,0,0
            true, false, false, true, false,
        },
        new bool[] {// 1,0,1,0,0
            true, false, false, true, false,
        },
        new bool[] {// 1,0,1,0,0
            true, true, true, true, true,
        },
        new bool[] {// 1,0,1,0,0
            true, false, false, false, true,
        },
        new bool[] {// 1,0,1,1,1
            true, false, false, true, false, true, false, true
        }
    };

    /**
     * 表の場合の緑色表情報
     **/
    private bool[][] isGreen =
    {
        new bool[] {// 4,0,1,1,1
            true, false, false, false, true, false,
            false, false, true, false, true, true
        },
        new bool[] {// 1,1,0,0,0
            true, false, false, false, true,
        },
        new bool[] {// 1,0,1,0,0
            true, false, false, false, true,
        },
        new bool[] {// 1,0,1,0,0
            true, false, false, false, true,
        },
        new bool[] {// 1,0,1,0,0
            true, true, true, true, true,
        },
        new bool[] {// 1,0,1,1,1
            true, false, false, false, true, false, true, true
        }
    };

    /**
     * 表の場合の白色の表情報
     **/
    private bool[][] isWhite =
    {
        new bool[] {// 4,0,1,1,1
            true, false, false, false, false, true,
            true, true, true, true, true, true
        },
        new bool[] {// 1,1,0,0,0
            true, false, true, true, true,
        },
        new bool[] {// 1,0,1,0,0
            true, false, true, true, true,
        },
        new bool[] {// 1,0,1,0,0
            true, false, true, true, true,
        },
        new bool[] {// 1,0,1,0,0
            true, false, true, true, true,
        },
        new bool[] {// 1,0,1,1,1
            true, true, true, true, true, true, true, true
        }
    };

    /* プレイヤーのカードを置く場所, 配る場所にある山札 */
    public static Stack<GameObject>[] yama_info = {
        new Stack<GameObject>(),     // 1番目の山
        new Stack<GameObject>(),     // 2番目の山
        new Stack<GameObject>(),     // 3番目の山
        new Stack<GameObject>(),     // 4番目の山
        new Stack<GameObject>(),     // 5番目の山
        new Stack<GameObject>(),     // 6番目の山
        new Stack<GameObject>(),     // 7番目の山
        new Stack<GameObject>(),     // 8番目の山
    };

    /* 選ばれた山 */
    private GameObject[] yama_select = new GameObject[8];

    /* プレイヤーの獲得したカードの場所 */
    public static List<GameObject> player_list = new List<GameObject>();

    /* 敵の獲得したカードの場所 */
    public static List<GameObject> enemy_list = new List<GameObject>();

    /* プレイヤーのランキング判定用のリスト */
    public static List<Card> player_result = new List<Card>();

    /* 敵の獲得したカードのリスト */
    public static List<Card> enemy_result = new List<Card>();

    /// <summary>
    /// Captured in GameInit from the first pile marker's material, after the markers have been
    /// looked up.
    /// </summary>
    private Color default_color;
    //全てを管理するやつ
    public static GameState status = GameState.GameStart;
    //敵の行動名
    private string[] EnemyAction =
    {
        "EnemyAction_A",
        "EnemyAction_B",
        "EnemyAction_C",
        "EnemyAction_D",
        "EnemyAction_E",
        "EnemyAction_F",
        "EnemyAction_G",
        "EnemyAction_H",
        "EnemyAction_I",
    };
    //行動を参照する敵の行動パターン
    private int EnemyActionPattern;
    //敵の名前
    private string[] EnemyName =
    {
        "ワニ太郎",
        "ワニ次郎",
        "ワニ三郎",
        "ワニ四郎",
        "ワニ五朗",
        "ワニ座衛門",
        "ワニ兵衛",
        "クマ吉",
        "ロボ男"
    };

    //敵のイメージ
    private string[] enemy_image_path =
    {
        "040",
        "040",
        "040",
        "040",
        "040",
        "040",
        "040",
        "039",
        "017"
    };

    /// <summary>
    /// Start runs before the first Update, where GameInit disables multi-touch again as part of its
    /// reset.
    /// </summary>
    void Start()
    {
        Input.multiTouchEnabled = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (IsInit)
        {
            // The flag is cleared before setup, so GameInit runs once per set flag rather than
            // every frame.
            IsInit = false;
            GameInit();
        }
        /* 
         *  ゲームスタート	ゲームの初期化処理の後はラウンドスタートに移行 
         *  status の処理２週目以降はプレイヤーの掘削判定の後に移行
         */
        if (status == GameState.GameStart)
        {
            // The state checks are plain ifs in a fixed order, so one frame can pass through
            // several states. On the first frame GameStart becomes RoundStart and StartRound runs.
            // If the player moves first, the PlayerActionStart block further down also runs, and
            // the frame ends in PlayerAction.
            status = GameState.RoundStart;
        }

        // ラウンドスタート・・・変数roundに基づいて入れ替えとか色々する
        if (status == GameState.RoundStart)
        {
            // StartRound runs before the mover is chosen, so cost is drawn once per round and both
            // sides pay the same price for every dig in that round.
            StartRound();

            // 先攻か後攻か						1 = 先攻(プレイヤー)
            status = isFirstAction ? GameState.PlayerActionStart : GameState.EnemyActionStart;
        }

        /* 敵ターン */
        if (status == GameState.EnemyActionStart)
        {
            // The side about to act gets the gold label and the other side's label goes back to
            // white. The player start block does the mirror image.
            EnemyTurnText.GetComponent<Text>().color = new Color(240.0f / 255.0f, 179.0f / 255.0f, 37.0f / 255.0f);
            PlayerTurnText.GetComponent<Text>().color = new Color(1.0f, 1.0f, 1.0f);
            // The status moves off EnemyActionStart before the coroutine starts, so later frames
            // do not start it again. The coroutine sets EnemyActionEnd itself about 4 seconds
            // later (2.5 plus 1.5).
            status = GameState.EnemyAction;

            // StartCoroutine with a string looks the method up by name, so every entry of
            // EnemyAction must match a coroutine name exactly. EnemyActionPattern (0 to 8, set in
            // GameInit) fixes the routine for the whole match.
            StartCoroutine(EnemyAction[EnemyActionPattern]);
        }

        //敵の行動終了後状態
        if (status == GameState.EnemyActionEnd)
        {
            // UpdateStatus runs before the end check, so hands and piles are laid out again even
            // after the last turn. This includes closing the gap left by a card the enemy buried.
            UpdateStatus();

            /* ターン終了したかの判定 */
            if (IsEndGame(isFirstAction))
            {
                // isFirstAction true means the player moved first, so the enemy's turn closed the
                // round. Only in that case can IsEndGame stop on the round limit; otherwise the
                // player moves next within the same round.
                status = GameState.GameEnd;
            }
            else
            {
                /* 次のステータスにいく */
                status = isFirstAction ? GameState.RoundStart : GameState.PlayerActionStart;
            }
            // Money labels refresh after every enemy turn, because ActionDig has taken cost from
            // enemy_money.
            PlayerMoneyText.GetComponent<Text>().text = player_money + "M";
            EnemyMoneyText.GetComponent<Text>().text = enemy_money + "M";
        }

        // This block sits after the EnemyActionEnd block, so a handover from the enemy reaches
        // PlayerAction within the same frame.
        if (status == GameState.PlayerActionStart)
        {
            PlayerTurnText.GetComponent<Text>().color = new Color(240.0f / 255.0f, 179.0f / 255.0f, 37.0f / 255.0f);
            EnemyTurnText.GetComponent<Text>().color = new Color(1.0f, 1.0f, 1.0f);
            // No block in Update handles PlayerAction. The game waits here until PlayerActionEnd
            // is called.
            status = GameState.PlayerAction;
        }

        // プレイヤーの行動終了後
        if (status == GameState.PlayerActionEnd)
        {
            // The cards are laid out first so that a card taken by PlayerDig reaches its hand slot
            // before the end check.
            UpdateStatus();
            /* ターン終了したかの判定 */
            if (IsEndGame(!isFirstAction))
            {
                // !isFirstAction is true when the player moves second, so the player's turn closed
                // the round. EnemyActionStart and RoundStart are checked earlier in Update, so
                // either next state is picked up on the following frame.
                status = GameState.GameEnd;
            }
            else
            {
                /* 次のステータスにいく */
                status = isFirstAction ? GameState.EnemyActionStart : GameState.RoundStart;
            }
            // Refreshed here because PlayerDig subtracts cost without touching the label.
            PlayerMoneyText.GetComponent<Text>().text = player_money + "M";
            EnemyMoneyText.GetComponent<Text>().text = enemy_money + "M";
        }

        // This is the last block, so a GameEnd set by either end-of-turn block is handled in the
        // same frame.
        if (status == GameState.GameEnd)
        {
            // The lists receive Card components, not GameObjects. GameInit replaces both lists
            // with new empty ones at the start of each match.
            foreach (var p_history in player_list)
            {
                player_result.Add(p_history.GetComponent<Card>());
            }
            foreach (var e_history in enemy_list)
            {
                enemy_result.Add(e_history.GetComponent<Card>());
            }

            // LoadScene by name requires a scene called GameResult in the build settings.
            SceneManager.LoadScene("GameResult");
        }
    }

    //敵の行動A
    IEnumerator EnemyAction_A()
    {
        // Every enemy routine waits 2.5 seconds, performs one action and waits 1.5 seconds. The
        // action is the first of its options that applies, and leveling a random pile is the
        // fallback when none does.
        yield return new WaitForSeconds(2.5f);

        bool action_end = false;

        // The integer Random.Range excludes its upper bound, so max_cost is 80 to 120 in steps of
        // 10. For example, with cost 100 and a draw of 9 (90), there is no dig and the pile is
        // leveled instead.
        int max_cost = (Random.Range(8, 13) * 10);

        if (cost <= max_cost)
        {
            // Piles are scanned from 0 to 7, and the first pile whose top card matches enemy_color
            // is taken. The match ends as soon as any pile is empty, so each pile still holds a
            // card here and Peek finds one.
            for (int i = 0; i < yama_info.Length; i++)
            {
                GameObject card = yama_info[i].Peek();
                Card card_c = card.GetComponent<Card>();
                if (isTargetColor(enemy_color, card_c))
                {
                    // ActionDig runs before enemy_list.Add because it uses the current Count as
                    // the slot index, so the new card takes the next free slot.
                    card = yama_info[i].Pop();
                    ActionDig(card);
                    enemy_list.Add(card);
                    // The light pink tint marks the pile the enemy dug from.
                    yama_select[i].GetComponent<Renderer>().material.color = new Color(242.0f / 255.0f, 216.0f / 255.0f, 223.0f / 255.0f);
                    action_end = true;
                    break;
                }
            }
        }

        if (!action_end)
        {
            // Random.Range(0, 8) gives a pile from 0 to 7. Leveling sends that pile's top card to
            // its bottom, and the purple tint marks the pile.
            int select = Random.Range(0, 8);
            SoilPreparation(select);
            yama_select[select].GetComponent<Renderer>().material.color = new Color(213.0f / 255.0f, 132.0f / 255.0f, 224.0f / 255.0f);
            action_end = true;
        }

        yield return new WaitForSeconds(1.5f);
        // This hands control back to Update, which handles EnemyActionEnd on the next frame.
        status = GameState.EnemyActionEnd;
    }

    //敵の行動B
    IEnumerator EnemyAction_B()
    {
        yield return new WaitForSeconds(2.5f);

        bool action_end = false;
        
        // Same as routine A but with a cap of 50 to 90. For example, at cost 70 a dig is allowed
        // only on draws 7, 8 or 9, three times in five, and above cost 90 it never digs.
        int max_cost = (Random.Range(5, 10) * 10);

        if (cost <= max_cost)
        {
            for (int i = 0; i < yama_info.Length; i++)
            {
                GameObject card = yama_info[i].Peek();
                Card card_c = card.GetComponent<Card>();
                if (isTargetColor(enemy_color, card_c))
                {
                    card = yama_info[i].Pop();
                    ActionDig(card);
                    enemy_list.Add(card);
                    yama_select[i].GetComponent<Renderer>().material.color = new Color(242.0f / 255.0f, 216.0f / 255.0f, 223.0f / 255.0f);
                    action_end = true;
					break;
				}
            }
        }

        if (!action_end)
        {
            int select = Random.Range(0, 8);
            SoilPreparation(select);
            yama_select[select].GetComponent<Renderer>().material.color = new Color(213.0f / 255.0f, 132.0f / 255.0f, 224.0f / 255.0f);
            action_end = true;
        }

        yield return new WaitForSeconds(1.5f);
        status = GameState.EnemyActionEnd;
    }

    //敵の行動C
    IEnumerator EnemyAction_C()
    {
        yield return new WaitForSeconds(2.5f);

        bool action_end = false;

        // The first option appraises the first of the player's cards that is not yet appraised and
        // whose color flags include enemy_color.
        foreach (var p_card in player_list)
        {
            Card card = p_card.GetComponent<Card>();
            if (!card.IsAppraisal && isTargetColor(enemy_color, card))
            {
                card.Appraisal();
                action_end = true;
                break;
            }
        }
        if (!action_end)
        {
            // Only when nothing was appraised does this fall back to routine B's dig-or-level
            // logic.
            int max_cost = (Random.Range(5, 10) * 10);

            if (cost <= max_cost)
            {
                for (int i = 0; i < yama_info.Length; i++)
                {
                    GameObject card = yama_info[i].Peek();
                    Card card_c = card.GetComponent<Card>();
                    if (isTargetColor(enemy_color, card_c))
                    {
                        card = yama_info[i].Pop();
                        ActionDig(card);
                        enemy_list.Add(card);
                        yama_select[i].GetComponent<Renderer>().material.color = new Color(242.0f / 255.0f, 216.0f / 255.0f, 223.0f / 255.0f);
                        action_end = true;
                        break;
                    }
                }
            }

            if (!action_end)
            {
                int select = Random.Range(0, 8);
                SoilPreparation(select);
                yama_select[select].GetComponent<Renderer>().material.color = new Color(213.0f / 255.0f, 132.0f / 255.0f, 224.0f / 255.0f);
                action_end = true;
            }
        }
        yield return new WaitForSeconds(1.5f);
        status = GameState.EnemyActionEnd;
    }

    //敵の行動D
    IEnumerator EnemyAction_D()
    {
        yield return new WaitForSeconds(2.5f);

        bool action_end = false;

        //獲得したカードのうち未鑑定で自分の色以外のカードを埋めます
        foreach (var p_card in enemy_list)
        {
            Card card=p_card.GetComponent<Card>();
            // This buries the first unappraised card whose face color differs from enemy_color.
            if (!card.IsAppraisal && enemy_color!= card.open_color)
            {
                int select = Random.Range(0, 8);
                // The target height is one 0.2 step above the pile's current top. For example, a
                // pile of 4 cards gives the base y plus 0.8.
                card.cardPos = new Vector3(yama_position[select].x, yama_position[select].y + (yama_info[select].Count * 0.2f), yama_position[select].z);
                // Records which pile the card now belongs to.
                card.yama_index1 = select;
                iTween.MoveTo(p_card, iTween.Hash("x", card.cardPos.x, "y", card.cardPos.y, "z", card.cardPos.z, "time", 3f, "isLocal", true));
                // The gold tint marks the pile that received a buried card.
                yama_select[select].GetComponent<Renderer>().material.color = new Color(240.0f / 255.0f, 179.0f / 255.0f, 37.0f / 255.0f);
                // Pushing makes the buried card the new top of the chosen pile.
                yama_info[select].Push(p_card);
                // Removing from enemy_list inside its own foreach works only because break follows
                // immediately. Another MoveNext on the changed list would throw
                // InvalidOperationException.
                enemy_list.Remove(p_card);
                // The remaining enemy cards are moved into slots 0 to n-1 later, by UpdateStatus
                // at EnemyActionEnd.
                card.BuriedProperty();
                action_end = true;
                break;
            }
        }

        if (!action_end)
        {
            // Reached only when nothing was buried. It uses the same 50 to 90 cap and color test
            // as routine B.
            int max_cost = (Random.Range(5, 10) * 10);

            if (cost <= max_cost)
            {
                for (int i = 0; i < yama_info.Length; i++)
                {
                    GameObject card = yama_info[i].Peek();
                    Card card_c = card.GetComponent<Card>();
                    if (isTargetColor(enemy_color, card_c))
                    {
                        card = yama_info[i].Pop();
                        ActionDig(card);
                        enemy_list.Add(card);
                        yama_select[i].GetComponent<Renderer>().material.color = new Color(242.0f / 255.0f, 216.0f / 255.0f, 223.0f / 255.0f);
                        action_end = true;
                        break;
                    }
                }
            }
        }

        if (!action_end)
        {
            int select = Random.Range(0, 8);
            SoilPreparation(select);
            yama_select[select].GetComponent<Renderer>().material.color = new Color(213.0f / 255.0f, 132.0f / 255.0f, 224.0f / 255.0f);
            action_end = true;
        }
        yield return new WaitForSeconds(1.5f);
        status = GameState.EnemyActionEnd;
    }

    //敵の行動E
    IEnumerator EnemyAction_E()
    {
        yield return new WaitForSeconds(2.5f);

        bool action_end = false;

        //獲得したカードのうち未鑑定の黒のカードを埋めます
        foreach (var p_card in enemy_list)
        {
            Card card = p_card.GetComponent<Card>();
            // This buries the first unappraised black card held. Failing that, it appraises a
            // matching player card, then digs, then levels.
            if (!card.IsAppraisal && card.open_color == black)
            {
                int select = Random.Range(0, 8);
                card.cardPos = new Vector3(yama_position[select].x, yama_position[select].y + (yama_info[select].Count * 0.2f), yama_position[select].z);
                card.yama_index1 = select;
                iTween.MoveTo(p_card, iTween.Hash("x", card.cardPos.x, "y", card.cardPos.y, "z", card.cardPos.z, "time", 3f, "isLocal", true));
                yama_select[select].GetComponent<Renderer>().material.color = new Color(240.0f / 255.0f, 179.0f / 255.0f, 37.0f / 255.0f);
                yama_info[select].Push(p_card);
                enemy_list.Remove(p_card);
                card.BuriedProperty();
                action_end = true;
                break;
            }
        }

        if (!action_end)
        {
            foreach (var p_card in player_list)
            {
                Card card = p_card.GetComponent<Card>();
                // The appraisal test is the same as in routine C.
                if (!card.IsAppraisal && isTargetColor(enemy_color, card))
                {
                    card.Appraisal();
                    action_end = true;
                    break;
                }
            }
        }

        if (!action_end)
        {
            int max_cost = (Random.Range(5, 10) * 10);

            // Digging follows routine B's rule and is tried only if neither burying nor appraising
            // happened.
            if (cost <= max_cost)
            {
                for (int i = 0; i < yama_info.Length; i++)
                {
                    GameObject card = yama_info[i].Peek();
                    Card card_c = card.GetComponent<Card>();
                    if (isTargetColor(enemy_color, card_c))
                    {
                        card = yama_info[i].Pop();
                        ActionDig(card);
                        enemy_list.Add(card);
                        yama_select[i].GetComponent<Renderer>().material.color = new Color(242.0f / 255.0f, 216.0f / 255.0f, 223.0f / 255.0f);
                        action_end = true;
                        break;
                    }
                }
            }
        }

        if (!action_end)
        {
            int select = Random.Range(0, 8);
            SoilPreparation(select);
            yama_select[select].GetComponent<Renderer>().material.color = new Color(213.0f / 255.0f, 132.0f / 255.0f, 224.0f / 255.0f);
            action_end = true;
        }
        yield return new WaitForSeconds(1.5f);
        status = GameState.EnemyActionEnd;
    }

    //敵の行動F
    IEnumerator EnemyAction_F()
    {
        yield return new WaitForSeconds(2.5f);

        bool action_end = false;

        //0:自分の掘ったものを埋める。1:他者の掘ったものの鑑定。2:山を掘る。それ以外:山を整地
        int action_select = Random.Range(0, 4);
        //獲得したカードのうち未鑑定のカードを埋めます
        if (action_select==0)
        {
            foreach (var p_card in enemy_list)
            {
                Card card = p_card.GetComponent<Card>();
                if (!card.IsAppraisal)
                {
                    // Random.Range(0, 100) gives 0 to 99, and values 0 to 50 skip the card, so
                    // each candidate is passed over with a chance of 51 in 100. If every candidate
                    // is skipped, the turn falls through to leveling.
                    if (Random.Range(0, 100) <= 50)
                    {
                        continue;
                    }

                    // Burying works as in routine D, except that the card may be of any face
                    // color.
                    int select = Random.Range(0, 8);
                    card.cardPos = new Vector3(yama_position[select].x, yama_position[select].y + (yama_info[select].Count * 0.2f), yama_position[select].z);
                    card.yama_index1 = select;
                    iTween.MoveTo(p_card, iTween.Hash("x", card.cardPos.x, "y", card.cardPos.y, "z", card.cardPos.z, "time", 3f, "isLocal", true));
                    yama_select[select].GetComponent<Renderer>().material.color = new Color(240.0f / 255.0f, 179.0f / 255.0f, 37.0f / 255.0f);
                    yama_info[select].Push(p_card);
                    enemy_list.Remove(p_card);
                    card.BuriedProperty();
                    action_end = true;
                    break;

                }
            }
        }

        /* プレイヤーの獲得したカードを鑑定しに行く */
        if (action_select==1 && !action_end)
        {
            foreach (var p_card in player_list)
            {
                Card card = p_card.GetComponent<Card>();
                if (!card.IsAppraisal)
                {
                    /* 50%の確率で鑑定するかしないかの判定をしています */
                    if (Random.Range(0, 100) <= 50)
                    {
                        continue;
                    }
                    card.Appraisal();
                    action_end = true;
                    break;
                }
            }
        }

        /* 山を掘りに行く */
        if (action_select==2 && !action_end)
        {
            // This option digs the top card of the first pile not skipped, with no color test and
            // no cost cap. All eight piles are skipped with probability 0.51^8, about 0.46%, and
            // then the turn levels instead.
            for (int i = 0; i < yama_info.Length; i++)
            {
                /* 50%の確率で掘りに行くか行かないかの判定をしています */
                if (Random.Range(0, 100) <= 50)
                {
                    continue;
                }
                // Pop finds a card because the end check leaves every pile non-empty at the start
                // of a turn.
                GameObject card = yama_info[i].Pop();
                ActionDig(card);
                enemy_list.Add(card);
                yama_select[i].GetComponent<Renderer>().material.color = new Color(242.0f / 255.0f, 216.0f / 255.0f, 223.0f / 255.0f);
                action_end = true;
                break;
            }
        }


        // Option 3 always ends here, as do options 0 to 2 when every candidate was skipped.
        if (!action_end)
        {
            int select = Random.Range(0, 8);
            SoilPreparation(select);
            yama_select[select].GetComponent<Renderer>().material.color = new Color(213.0f / 255.0f, 132.0f / 255.0f, 224.0f / 255.0f);
            action_end = true;
        }
        yield return new WaitForSeconds(1.5f);
        status = GameState.EnemyActionEnd;
    }

    //敵の行動Ｇ	黒が少なければ黒以外を、黒が５枚より多ければ黒のカードを埋める
    IEnumerator EnemyAction_G()
    {
        yield return new WaitForSeconds(2.5f);

        bool action_end = false;
        // Counts every black card held, appraised or not.
        int black_count = 0;
        foreach (var p_card in enemy_list)
        {
            Card card = p_card.GetComponent<Card>();
            if (card.open_color == black)
            {
                black_count++;
            }
        }

        foreach (var p_card in enemy_list)
        {
            Card card = p_card.GetComponent<Card>();
            if (!card.IsAppraisal)
            {
                // For example, with 3 blacks it buries the first unappraised non-black card, and
                // with 7 blacks the first unappraised black card. With exactly 5 blacks it never
                // buries.
                if ((black_count < 5 && card.open_color != black) || (black_count > 5 && card.open_color == black))
                {
                    int select = Random.Range(0, 8);
                    card.cardPos = new Vector3(yama_position[select].x, yama_position[select].y + (yama_info[select].Count * 0.2f), yama_position[select].z);
                    card.yama_index1 = select;
                    iTween.MoveTo(p_card, iTween.Hash("x", card.cardPos.x, "y", card.cardPos.y, "z", card.cardPos.z, "time", 3f, "isLocal", true));
                    yama_select[select].GetComponent<Renderer>().material.color = new Color(240.0f / 255.0f, 179.0f / 255.0f, 37.0f / 255.0f);
                    yama_info[select].Push(p_card);
                    enemy_list.Remove(p_card);
                    card.BuriedProperty();
                    action_end = true;
                    break;
                }
            }
        }

        if (!action_end)
        {
            int max_cost = (Random.Range(5, 10) * 10);

            if (cost <= max_cost)
            {
                for (int i = 0; i < yama_info.Length; i++)
                {
                    // With fewer than 5 blacks, this skips any pile down to its last card and
                    // skips every pile while the player holds 7 cards. Taking a pile's last card
                    // would empty the pile and make IsEndGame stop the match. With 5 or more
                    // blacks, the first pile is dug outright.
                    if((player_list.Count==7 || yama_info[i].Count==1) && black_count<5)
                    {
                        continue;
                    }

                    // This dig checks no color, only the cost cap above.
                    GameObject card = yama_info[i].Pop();
                    ActionDig(card);
                    enemy_list.Add(card);
                    yama_select[i].GetComponent<Renderer>().material.color = new Color(242.0f / 255.0f, 216.0f / 255.0f, 223.0f / 255.0f);
                    action_end = true;
                    break;
                }
            }
        }

        if (!action_end)
        {
            int select = Random.Range(0, 8);
            SoilPreparation(select);
            yama_select[select].GetComponent<Renderer>().material.color = new Color(213.0f / 255.0f, 132.0f / 255.0f, 224.0f / 255.0f);
            action_end = true;
        }
        yield return new WaitForSeconds(1.5f);
        status = GameState.EnemyActionEnd;
    }

    //敵の行動H	獲得したカードの色から，掘りに行く色を決める
    IEnumerator EnemyAction_H()
    {
        yield return new WaitForSeconds(2.5f);

        bool action_end = false;
        // The index is the color constant. Each true entry is a color the routine still wants to
        // dig for.
        bool[] target_color = {
            false, true, true, true, true, true
        };

        // Clears the wish flag for each face color already held. Black starts cleared and is never
        // sought, so the dig below looks for the colors not yet owned.
        foreach (var p_card in enemy_list)
        {
            Card card = p_card.GetComponent<Card>();
            // open_color always comes from the open_color table in GameInit, so the index stays
            // within 0 to 5.
            target_color[card.open_color] =false;
        }

        foreach (var p_card in enemy_list)
        {
            Card card = p_card.GetComponent<Card>();
            // This buries the first unappraised black card held, if there is one.
            if (!card.IsAppraisal && card.open_color == black)
            {
                int select = Random.Range(0, 8);
                card.cardPos = new Vector3(yama_position[select].x, yama_position[select].y + (yama_info[select].Count * 0.2f), yama_position[select].z);
                card.yama_index1 = select;
                iTween.MoveTo(p_card, iTween.Hash("x", card.cardPos.x, "y", card.cardPos.y, "z", card.cardPos.z, "time", 3f, "isLocal", true));
                yama_select[select].GetComponent<Renderer>().material.color = new Color(240.0f / 255.0f, 179.0f / 255.0f, 37.0f / 255.0f);
                yama_info[select].Push(p_card);
                enemy_list.Remove(p_card);
                card.BuriedProperty();
                action_end = true;
                break;
            }
        }

        if (!action_end)
        {
            int max_cost = (Random.Range(5, 10) * 10);

            if (cost <= max_cost)
            {
                for (int i = 0; i < yama_info.Length; i++)
                {
                    GameObject card = yama_info[i].Peek();
                    Card card_c = card.GetComponent<Card>();


                    // Index 0 must stay false because isTargetColor(0, c) returns true for every
                    // card, which would make any top card qualify.
                    for (int j=0;j<target_color.Length;j++)
                    {
                        // The outer pile loop is not broken after a dig. Testing action_end here
                        // turns the remaining iterations into no-ops, so at most one card is dug.
                        // If every color is already held, nothing is dug and the pile is leveled.
                        if (action_end || !target_color[j])
                        {
                            continue;
                        }
                        if (isTargetColor(j, card_c))
                        {
                            card = yama_info[i].Pop();
                            ActionDig(card);
                            enemy_list.Add(card);
                            yama_select[i].GetComponent<Renderer>().material.color = new Color(242.0f / 255.0f, 216.0f / 255.0f, 223.0f / 255.0f);
                            action_end = true;
                            break;
                        }
                    }
                }
            }
        }

        if (!action_end)
        {
            int select = Random.Range(0, 8);
            SoilPreparation(select);
            yama_select[select].GetComponent<Renderer>().material.color = new Color(213.0f / 255.0f, 132.0f / 255.0f, 224.0f / 255.0f);
            action_end = true;
        }
        yield return new WaitForSeconds(1.5f);
        status = GameState.EnemyActionEnd;
    }

    //敵の行動I	獲得枚数から, 多い色に何っぽいかを判断する
    IEnumerator EnemyAction_I()
    {
        yield return new WaitForSeconds(2.5f);

        bool action_end = false;
        // Starting from enemy_color means it wins every tie and is kept when nothing is held.
        int target_color = enemy_color;
        int[] color_count = new int[]
        {
            0, 0, 0, 0, 0, 0
        };

        //自分の獲得した色ごとの枚数を数えます
        foreach(var p_card in enemy_list)
        {
            Card card=p_card.GetComponent<Card>();
            // Each held card counts once under its face color, appraised or not.
            color_count[card.open_color]++;
        }

        //色ごとの数の多い計算をしている
        for(int i=0;i<color_count.Length;i++)
        {
            // Starts from enemy_color; another color wins only with more cards than the current
            // choice.
            if(color_count[target_color]<color_count[i])
            {
                // For example, with enemy_color blue (2) and held counts black 3, red 1, blue 1,
                // the choice moves to black at i = 0 and stays there. Black then matches every
                // card in isTargetColor, so the appraisal and dig below take the first candidate
                // found.
                target_color = i;
            }
        }


        //触ったことのないカードのうち, 上記色以外のカードを選択して埋めます
        foreach (var p_card in enemy_list)
        {
            Card card = p_card.GetComponent<Card>();
            // This buries the first unappraised card that is not of the chosen color.
            if (!card.IsAppraisal && target_color != card.open_color)
            {
                int select = Random.Range(0, 8);
                card.cardPos = new Vector3(yama_position[select].x, yama_position[select].y + (yama_info[select].Count * 0.2f), yama_position[select].z);
                card.yama_index1 = select;
                iTween.MoveTo(p_card, iTween.Hash("x", card.cardPos.x, "y", card.cardPos.y, "z", card.cardPos.z, "time", 3f, "isLocal", true));
                yama_select[select].GetComponent<Renderer>().material.color = new Color(240.0f / 255.0f, 179.0f / 255.0f, 37.0f / 255.0f);
                yama_info[select].Push(p_card);
                enemy_list.Remove(p_card);
                card.BuriedProperty();
                action_end = true;
                break;
            }
        }


        //プレイヤーのカードの中から上記色のカードを鑑定します
        if (!action_end)
        {
            foreach (var p_card in player_list)
            {
                Card card = p_card.GetComponent<Card>();
                // This appraises the first unappraised player card matching the chosen color.
                if (!card.IsAppraisal && isTargetColor(target_color, card))
                {
                    card.Appraisal();
                    action_end = true;
                    break;
                }
            }

        }

        if (!action_end)
        {
            int max_cost = (Random.Range(5, 10) * 10);

            if (cost <= max_cost)
            {
                for (int i = 0; i < yama_info.Length; i++)
                {
                    GameObject card = yama_info[i].Peek();
                    Card card_c = card.GetComponent<Card>();
                    // Digs only for the chosen color, under the usual 50 to 90 cap.
                    if (isTargetColor(target_color, card_c))
                    {
                        card = yama_info[i].Pop();
                        ActionDig(card);
                        enemy_list.Add(card);
                        yama_select[i].GetComponent<Renderer>().material.color = new Color(242.0f / 255.0f, 216.0f / 255.0f, 223.0f / 255.0f);
                        action_end = true;
                        break;
                    }
                }
            }
        }
        if (!action_end)
        {
            int select = Random.Range(0, 8);
            SoilPreparation(select);
            yama_select[select].GetComponent<Renderer>().material.color = new Color(213.0f / 255.0f, 132.0f / 255.0f, 224.0f / 255.0f);
            action_end = true;
        }
        yield return new WaitForSeconds(1.5f);
        status = GameState.EnemyActionEnd;
    }

    /// <summary>
    /// For red through white, this returns the card's flag for that color. For black or any other
    /// value, it returns true. For example, color 3 with a card whose isYellow is false gives
    /// false, and color 0 gives true for any card.
    /// </summary>
    bool isTargetColor(int color, Card c)
    {
        switch (color)
        {
            case red:
                if (!c.isRed) { return false; } break;
            case blue:
                if (!c.isBlue) { return false; } break;
            case yellow:
                if (!c.isYellow) { return false; } break;
            case green:
                if (!c.isGreen) { return false; } break;
            case white:
                if (!c.isWhite) { return false; } break;
            default:
                break;
        }

        return true;
    }

    /// <summary>
    /// Moves the top card of the given pile into the player's hand and charges the round's cost.
    /// Position and status are not set here; UpdateStatus does that at PlayerActionEnd. The pile
    /// must be non-empty, because Pop throws on an empty stack.
    /// </summary>
    public static void PlayerDig(int index)
    {
        player_list.Add(yama_info[index].Pop());
        player_money -= cost;
    }

    void ActionDig(GameObject card)
    {
        // The slot index is the hand size before the card is added. It stays within 0 to 7 because
        // the match ends once a hand reaches 8 cards.
        float x = enemy_card_position[enemy_list.Count].x;
        float y = enemy_card_position[enemy_list.Count].y;
        float z = enemy_card_position[enemy_list.Count].z;
        Card card_l = card.GetComponent<Card>();
        // Status 2 is the same value UpdateStatus gives enemy-held cards. Player cards get 1 and
        // pile tops get 0.
        card_l.status = 2;
        card_l.card_index = enemy_list.Count;
        card_l.cardPos = new Vector3(x, y, z);
        card_l.Dig();
        iTween.MoveTo(card, iTween.Hash("x", x, "y", y, "z", z, "time", 3f, "isLocal", true));
        // The card is tilted and enlarged as it moves into the enemy's row.
        iTween.RotateTo(card, iTween.Hash("x", -40f));
        iTween.ScaleTo(card, iTween.Hash("x", 2, "z",2));
        // The enemy's balance is not checked before charging; IsEndGame stops the match once it is
        // 8 or less.
        enemy_money -= cost;
    }

    public static void SoilPreparation(int yama_index)
    {
        Debug.Log("整地");
        // Takes the top card. The pile must hold at least one card, because Pop throws on an empty
        // stack.
        GameObject tama = yama_info[yama_index].Pop();
        Card tama_c = tama.GetComponent<Card>();
        Stack<GameObject> s_stack = new Stack<GameObject>();
        // Emptying the rest into s_stack reverses it, so the pile's bottom card ends up on top of
        // s_stack.
        while (yama_info[yama_index].Count > 0)
        {
            s_stack.Push(yama_info[yama_index].Pop());
        }
        int i = 0;
        float x = tama_c.cardPos.x;
        // The old top drops one 0.2 step per card that was below it. For example, in a pile of 5
        // it drops 0.8 to the bottom slot, and in a pile of 1 it stays where it is.
        float y = tama_c.cardPos.y - (s_stack.Count * 0.2f);
        float z = tama_c.cardPos.z;
        // Only y is animated; x and z of the other cards are taken from this card's cardPos.
        iTween.MoveTo(tama, iTween.Hash("y", y, "time", 3f, "isLocal", true));
        tama_c.IsTop = false;
        tama_c.yama_index2 = i;
        tama_c.cardPos = new Vector3(x, y, z);
        tama_c.SoilPreparation();
        Debug.Log("t.cardPos:" + tama_c.cardPos);
        // Pushed first, so the old top becomes the bottom of the rebuilt pile.
        yama_info[yama_index].Push(tama);
        while (s_stack.Count > 0)
        {
            i++;
            GameObject k = s_stack.Pop();
            // Each remaining card rises one step from its current transform height, and popping
            // s_stack restores the original order. For example, a pile A, B, C, D (D on top)
            // becomes D, A, B, C, with yama_index2 set to 0, 1, 2, 3.
            y = k.transform.position.y + 0.2f;
            iTween.MoveTo(k, iTween.Hash("y", y, "time", 3));
            Card card = k.GetComponent<Card>();
            card.yama_index2 = i;
            card.cardPos = new Vector3(x, y, z);
            Debug.Log("c.cardPos:" + card.cardPos);
            yama_info[yama_index].Push(k);
        }
        // The new top gets IsTop; the old top had it cleared above.
        Card card_l = yama_info[yama_index].Peek().GetComponent<Card>();
        card_l.IsTop = true;
    }

    void StartRound()
    {
        round++;
        RoundInfoText.GetComponent<Text>().text = "第 " + round + " R";

        /* １枚分の金額を出してます */
        cost = Random.Range(3, 13) * 10;
        // The cost drawn just above is Random.Range(3, 13) * 10, that is one of 30, 40, and so on
        // up to 120. Both sides pay it for each dig this round.
        CostInfoText.GetComponent<Text>().text = cost + "M";
    }

    /// <summary>
    /// The conditions are tested in order and the first true one ends the match. Only the
    /// round-limit branch changes the round and cost labels.
    /// </summary>
    bool IsEndGame(bool IsRoundEnd)
    {
        /* 30Rに達して後攻の行動が終わったらR表記をEND GAMEにして終了 */
        if (round == MAX_ROUND && IsRoundEnd)
        {
            // The round label then shows the end text, and the cost label is cleared.
            RoundInfoText.GetComponent<Text>().text = "END GAME";
            CostInfoText.GetComponent<Text>().text = string.Empty;
            return true;
        }

        // A hand of 8 fills all eight card slots, so further digs would have no slot.
        if (player_list.Count == 8 || enemy_list.Count == 8)
        {
            return true;
        }

        /*   所持金がなくなったらそこで終了します */
        if (player_money <= 0 || enemy_money <= 8)
        {
            // The player stops at 0 or less and the enemy at 8 or less. Neither PlayerDig nor
            // ActionDig checks the balance, so money may already be negative here.
            return true;
        }

        /* 山札から抜き出すときに全ての山から出し尽くしたら終了 */
        for (int i = 0; i < yama_info.Length; i++)
        {
            // A single empty pile ends the match. This also means every pile holds a card when the
            // next turn peeks at or pops its top.
            if (yama_info[i].Count == 0)
            {
                return true;
            }
        }
        return false;
    }


    /// <summary>
    /// Sets the status whatever it was. On its next frame Update lays out the cards again, checks
    /// for the end and passes the turn.
    /// </summary>
    public static void PlayerActionEnd()
    {
        status = GameState.PlayerActionEnd;
    }
    void ActionEnd()
    {
        
    }

    /* 探索から戻ったらステータスを更新する */
    void UpdateStatus()
    {

        // Marks each non-empty pile's top card as a pile top (status 0, IsTop), including a card
        // just buried or brought up by leveling.
        for (int i = 0; i < yama_info.Length; i++)
        {
            if (yama_info[i].Count > 0)
            {
                GameObject tama = yama_info[i].Peek();
                Card tama_c = tama.GetComponent<Card>();
                tama_c.status = 0;
                tama_c.IsTop = true;
            }
        }
        // Hands are laid out in list order into slots 0 to n-1, so a gap left by a buried card
        // closes up. Each hand can hold at most 8 cards, the number of slots.
        int position_count = 0;
        foreach(var p_card in player_list)
        {
            Card card = p_card.GetComponent<Card>();
            card.status = 1;
            card.IsTop = false;
            iTween.MoveTo(p_card, iTween.Hash("x", player_card_position[position_count].x, "y", player_card_position[position_count].y, "z", player_card_position[position_count].z, "time",1f,"isLocal",true));
            card.cardPos = player_card_position[position_count];
            position_count++;
        }
        position_count = 0;
        foreach(var p_card in enemy_list)
        {
            Card card = p_card.GetComponent<Card>();
            card.status = 2;
            card.IsTop = false;
            iTween.MoveTo(p_card, iTween.Hash("x", enemy_card_position[position_count].x, "y", enemy_card_position[position_count].y, "z", enemy_card_position[position_count].z, "time", 1f, "isLocal", true));
            card.cardPos = enemy_card_position[position_count];
            position_count++;
        }
    }

    /// <summary>
    /// Resets the static match state, finds UI objects and pile markers by name, picks the enemy
    /// pattern, colors and turn order, then builds and deals the deck. The markers must be found
    /// before default_color is read, and the turn texts before their labels are set.
    /// </summary>
    public void GameInit()
    {
        cost = 0;
        Input.multiTouchEnabled = false;
        player_money = 1000;
        enemy_money = 1000;
        player_color = 0;
        enemy_color = 0;
        player_result = new List<Card>();
        enemy_result = new List<Card>();

        for (int i = 0; i < yama_info.Length; i++)
        {
            // Fresh stacks replace the piles from any earlier match before the new deck is dealt
            // into them.
            yama_info[i] = new Stack<GameObject>();
            // The scene must contain markers named Yama1 to Yama8. Marker i tints pile i.
            yama_select[i] = GameObject.Find("Yama" + (i + 1));
        }
        default_color = yama_select[0].GetComponent<Renderer>().material.color;

        // Setting GameStart here lets the same Update frame go on into RoundStart.
        status = GameState.GameStart;

        /*  プレイヤーの獲得したカードの場所 */
        player_list = new List<GameObject>();

        /* 敵の獲得したカードの場所 */
        enemy_list = new List<GameObject>();

        /* プレイヤーの初期選択色 */
        player_color = SelectColor.player_color != 0 ? SelectColor.player_color : Random.Range(red, white + 1);

        /* 初期の敵の初期選択色 */
        enemy_color = Random.Range(red, white + 1);


        // オブジェクトを取得
        PlayerImage = GameObject.Find("PlayerImage");

        // プレイヤーのアイコン
        player_image = "アイコン";

        // ロードしてくる
        PlayerImage.GetComponent<Image>().sprite = Resources.Load<Sprite>(player_image);

        // The enemy's picture, name and coroutine all share EnemyActionPattern, drawn on the next
        // line as Random.Range(0, 9), which is 0 to 8. This keeps the three paired, and all three
        // tables need nine entries.
        EnemyImage = GameObject.Find("EnemyImage");

        //敵の画像と名前をランダムで変える
        enemy_image = enemy_image_path[EnemyActionPattern = Random.Range(0,9)];

        // ロードしてくる
        EnemyImage.GetComponent<Image>().sprite = Resources.Load<Sprite>(enemy_image);
        // オブジェクトを取得

        EnemyNameText = GameObject.Find("EnemyNameText");
        enemy_name = EnemyName[EnemyActionPattern];
        EnemyNameText.GetComponent<Text>().text = enemy_name;

        /* 自分の名前を取得 */
        PlayerNameText = GameObject.Find("PlayerNameText");

        player_name = PlayerPrefs.GetString("USER_NAME");

        PlayerNameText.GetComponent<Text>().text = player_name;
        // player_color is 1 to 5 at this point, so the default branch is taken only if some other
        // value comes in.
        switch (player_color)
        {
            case red:
                PlayerNameText.GetComponent<Text>().color = new Color(1f, 0f, 0f);
                break;
            case blue:
                PlayerNameText.GetComponent<Text>().color = new Color(0f, 0f, 1f);
                break;
            case yellow:
                PlayerNameText.GetComponent<Text>().color = new Color(1f, 1f, 0f);
                break;
            case green:
                PlayerNameText.GetComponent<Text>().color = new Color(0f, 1f, 0f);
                break;
            case white:
                PlayerNameText.GetComponent<Text>().color = new Color(1f, 1f, 1f);
                break;
            default:
                PlayerNameText.GetComponent<Text>().color = new Color(0f, 0f, 0f);
                break;
        }


        /* ゲームで必要なもの取得R CostPlayer Money Panel  */
        RoundInfoText = GameObject.Find("RoundInfoText");
        CostInfoText = GameObject.Find("CostInfoText");
        PlayerTurnText = GameObject.Find("PlayerTurnText");
        EnemyTurnText = GameObject.Find("EnemyTurnText");
        PlayerMoneyText = GameObject.Find("PlayerMoneyText");
        EnemyMoneyText = GameObject.Find("EnemyMoneyText");

        // Both labels start from the 1000 set above.
        PlayerMoneyText.GetComponent<Text>().text = player_money + "M";
        EnemyMoneyText.GetComponent<Text>().text = enemy_money + "M";

        /* 先攻か後攻か	乱数にしても偶数、奇数の確率は同じだからここも50％の確率で１つめの処理と等確率になるぞ */
        if (Random.Range(0, 100) % 2 == 0)
        {
            // isFirstAction true means the player opens every round and the enemy's turn closes
            // it.
            isFirstAction = true;
            PlayerTurnText.GetComponent<Text>().text = "先手";
            EnemyTurnText.GetComponent<Text>().text = "後手";
        }
        else
        {
            isFirstAction = false;
            EnemyTurnText.GetComponent<Text>().text = "先手";
            PlayerTurnText.GetComponent<Text>().text = "後手";
        }
        /* 山札の作製をしています */
        bool[] card_flag = new bool[40];
        // Each face group j pairs with each of its backs k to make one card. The rows hold 12, 5,
        // 5, 5, 5 and 8 backs, which gives 40.
        for (int j = 0; j < open_image_path.Length; j++)
        {
            for (int k = 0; k < close_image_path[j].Length; k++)
            {
                if (close_image_path[j][k] == string.Empty)
                {
                    continue;
                }
                GameObject tama = GameObject.Instantiate(CardPrefab);
                Card card = tama.GetComponent<Card>();
                int index;
                // Retries until an unused slot comes up. The loop ends only while free slots
                // remain, so the deck must not exceed 40 cards, and the last card needs about 40
                // draws on average.
                do
                {
                    index = Random.Range(0, 40);
                } while (card_flag[index]);
                card_list[index] = tama;

                card_flag[index] = true;						// 抽選済みの場所として記録

                /* 手持ち山札をシャッフルわけて配ります */

                card.index = index;
                // All five color flags come from the tables at the same [j][k] as the back image.
                card.open_color = open_color[j];
                card.isRed = isRed[j][k];
                card.isBlue = isBlue[j][k];
                card.isYellow = isYellow[j][k];
                card.isGreen = isGreen[j][k];
                card.isWhite = isWhite[j][k];
                // The textures are loaded from Resources by name, so those names must exist there.
                card.open = Resources.Load(open_image_path[j]) as Texture;
                card.close = Resources.Load(close_image_path[j][k]) as Texture;
                card.unconfirmed = Resources.Load("99") as Texture;
                card.open_image_path = open_image_path[j];
                card.close_image_path = close_image_path[j][k];

                // For example, slot 23 goes to pile 4 at height 0.6, with yama_index2 3.
                int yama_index = index / 5;
                float height = (index % 5) * 0.2f;
                float x = yama_position[yama_index].x;
                float y = yama_position[yama_index].y + height;
                float z = yama_position[yama_index].z;

                // Status 0 is the value UpdateStatus gives pile cards.
                card.status = 0;
                card.yama_index1 = yama_index;
                card.yama_index2 = index % 5;
                tama.transform.position = new Vector3(x, y, z);
                card.cardPos = tama.transform.position;
            }
        }

        /* 手持ち山札をシャッフルしたものを分けて配る */
        for (int i = 0; i < card_list.Length; i++)
        {
            // Pushing in index order puts slot i % 5 == 4 on top, which matches the highest height
            // set above. This requires all 40 slots to have been filled.
            yama_info[i / 5].Push(card_list[i]);
            Card card_c_l = card_list[i].GetComponent<Card>();
            if (i % 5 == 4)
            {
                card_c_l.IsTop = true;
            }
        }
    }
}
