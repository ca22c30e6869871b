/*
 * Handles a card's pointer input during the player's action phase, where each handler acts only
 * when GameMaster.status is PlayerAction. A click marks the card selected, and a second click
 * prepares soil for a status 0 card or appraises a status 2 card. Dragging moves the card with the
 * pointer, lighting the pile under a status 1 card. On release, a status 0 card dropped low enough
 * is dug into the hand, and a status 1 card over a pile is buried there. Start must run first,
 * because it caches the eight pile objects and their base colour that the drag and release
 * handlers use.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DragTest : MonoBehaviour
{
    /// <summary>
    /// 初期位置
    /// </summary>
    Vector3[] yama = new Vector3[]
        {
            new Vector3(-3.00f,2.24f, 2.11f),//1
            new Vector3(-0.00f,2.24f, 2.11f),//2
            new Vector3(3.00f,2.24f, 2.11f),//3

            new Vector3(-3.00f, 2.24f, -0.51f),//4
            new Vector3(3.00f, 2.24f ,-0.51f),//5

            new Vector3(-3.00f, 2.24f, -3.00f),//6
            new Vector3(-0.00f, 2.24f ,-3.00f),//7
            new Vector3(3.00f, 2.24f, -3.00f)//8
        };
    /// <summary>
    /// プレイヤーの手札の座標
    /// </summary>
#pragma warning disable IDE1006 // 命名スタイル
    Vector3[] player_card_position = new Vector3[]
#pragma warning restore IDE1006 // 命名スタイル
    {
        new Vector3(-1.15f, 2.20f, -6.05f),
        new Vector3(0.51f, 2.20f, -6.05f),
        new Vector3(2.17f, 2.20f, -6.05f),
        new Vector3(3.80f, 2.20f, -6.05f),
        new Vector3(-1.15f, 2.20f, -8.09f),
        new Vector3(0.50f, 2.20f, -8.09f),
        new Vector3(2.17f, 2.20f, -8.09f),
        new Vector3(3.80f, 2.20f, -8.09f)

    };
    Vector3[] enemy_card_position = new Vector3[]
    {
        new Vector3(-4.30f, 2.20f, 9.40f),
        new Vector3(-2.10f, 2.20f, 9.40f),
        new Vector3(0.10f, 2.20f, 9.40f),
        new Vector3(2.40f, 2.20f, 9.40f),
        new Vector3(-4.00f, 2.20f, 6.00f),
        new Vector3(-1.87f, 2.20f, 6.00f),
        new Vector3(0.22f, 2.84f, 5.34f),
        new Vector3(2.33f, 2.64f, 5.54f)
    };
    
    /// <summary>
    /// Filled in Start from the objects named Yama1 to Yama8, so index i here matches yama[i] and
    /// box i in the four bound arrays below.
    /// </summary>
    GameObject[] yama_select = new GameObject[8];
    Color default_color;
    /// <summary>
    /// Left and right bound x, and top and bottom bound z, with top above bottom. Box i holds left
    /// &lt;= x &lt; right and bottom &lt; z &lt;= top, so box 0 covers x from -2.3 up to -1.5 and z
    /// from just above -2.0 up to -1.8.
    /// </summary>
    static float[] select_position_left = new float[8]
    {
        -2.3f,
        -1.5f,
        0.3f,
        -2.3f,
        0.3f,
        -2.3f,
        -1.5f,
        0.3f
    };
    static float[] select_position_right = new float[8]
    {
        -1.5f,
        0.3f,
        2.6f,
        -1.5f,
        2.6f,
        -1.5f,
        0.3f,
        2.6f,
    };
    static float[] select_position_top = new float[8]
    {
        -1.8f,
        -1.8f,
        -1.8f,
        -2.0f,
        -2.0f,
        -3.3f,
        -3.3f,
        -3.3f,
    };
    static float[] select_position_bottom = new float[8]
    {
        -2.0f,
        -2.0f,
        -2.0f,
        -3.3f,
        -3.3f,
        -4.6f,
        -4.6f,
        -4.6f,
    };
    /// <summary>
    /// The pile whose drop box holds position p, the first in pile order, or 9 outside every box;
    /// OnDrag lights it, and OnPointerUp and DragTutorial bury into it.
    /// </summary>
    public static int SelectYama(Vector3 p)
    {
        for (int i = 0; i < select_position_left.Length; i++)
        {
            // Adjacent boxes share edges: x = -1.5 fails box 0's exclusive right bound, so it
            // falls to box 1 instead. A point (-2.0, y, -1.9) matches box 0 first and returns 0.
            if (select_position_left[i] <= p.x && select_position_right[i] > p.x && select_position_top[i] >= p.z && select_position_bottom[i] < p.z)
            {
                return i;
            }
        }
        // Callers test for this sentinel 9 rather than a negative index.
        return 9;
    }
    // Start is called before the first frame update
    void Start()
    {
        yama_select[0] = GameObject.Find("Yama1");
        yama_select[1] = GameObject.Find("Yama2");
        yama_select[2] = GameObject.Find("Yama3");
        yama_select[3] = GameObject.Find("Yama4");
        yama_select[4] = GameObject.Find("Yama5");
        yama_select[5] = GameObject.Find("Yama6");
        yama_select[6] = GameObject.Find("Yama7");
        yama_select[7] = GameObject.Find("Yama8");
        // Only Yama1's colour is read; OnDrag and OnPointerUp paint this colour back onto all
        // eight piles.
        default_color = yama_select[0].GetComponent<Renderer>().material.color;
    }

    public void OnClick()
    {
        Card c = this.gameObject.GetComponent<Card>();
        if (GameMaster.status == GameMaster.GameState.PlayerAction)
        {
            Debug.Log("クリックされたよ:" + c.IsSelect);
            // The first click only selects the card and leaves the turn open; the action happens
            // on the next click.
            if (!c.IsSelect)
            {
                Debug.Log("1回目のクリック");
                c.IsSelect = true;
                return;
            }
            else
            {
                Debug.Log("2回目のクリック");
                // A selected card with any other status just loses its selection without ending
                // the action.
                if (c.status == 0)
                {
                    GameMaster.SoilPreparation(c.yama_index1);
                    GameMaster.PlayerActionEnd();
                }
                else if (c.status == 2)
                {
                    Debug.Log("鑑定：" + c.index);
                    c.Appraisal();
                    GameMaster.PlayerActionEnd();
                }
                c.IsSelect = false;
            }
        }
    }
    public void OnDrag()
    {
        if (GameMaster.status == GameMaster.GameState.PlayerAction)
        {
            Card c = this.gameObject.GetComponent<Card>();
            // Status 2 cards and appraised cards cannot be dragged, so they stay where they lie.
            if (c.status != 2 && !c.IsAppraisal)
            {
                Vector3 p = Input.mousePosition;
                // The z value is the distance from the main camera, so the card follows the
                // pointer on a plane 10 units in front of it.
                p.z = 10.0f;
                this.transform.position = Camera.main.ScreenToWorldPoint(p);
                if (c.status == 1)
                {
                    // All tints are cleared on every drag event, so only the pile now under the
                    // card stays lit as it moves.
                    for (int i = 0; i < yama.Length; i++)
                    {
                        yama_select[i].GetComponent<Renderer>().material.color = default_color;
                    }
                    int index = SelectYama(this.transform.position);
                    if (index != 9)
                    {
                        yama_select[index].GetComponent<Renderer>().material.color = new Color(0.9411765f, 0.7019608f, 0.14509805f);
                    }
                }
            }

        }

    }
    public void OnPointerUp()
    {
        Card c = this.gameObject.GetComponent<Card>();
        if (GameMaster.status == GameMaster.GameState.PlayerAction)
        {
            Debug.Log("ドラッグ:" + c.IsSelect);
            // A z below -5.9 reaches the hand area, whose two rows of slots sit at z -6.05 and
            // -8.09.
            if (c.status == 0 && -5.9 > this.transform.position.z)
            {
                c.Dig();
                c.status = 1;
                // card_index is taken from the hand count before GameMaster.PlayerDig, and the
                // slot position after it. The slot index must stay within the eight entries of
                // player_card_position.
                c.card_index = GameMaster.player_list.Count - 1;
                GameMaster.PlayerDig(c.yama_index1);
                this.transform.position = player_card_position[GameMaster.player_list.Count - 1];
                c.cardPos = player_card_position[GameMaster.player_list.Count - 1];
                GameMaster.PlayerActionEnd();
            }
            else if (c.status == 1 && !c.IsAppraisal)
            {
                int index = SelectYama(this.transform.position);
                if (index != 9)
                {
                    // The pile count is read before the Push, so the card sits one 0.2 step above
                    // the current top. For example, onto pile 3 holding two cards it lands at y
                    // 2.24 + 0.4 = 2.64.
                    c.cardPos = new Vector3(yama[index].x, yama[index].y + GameMaster.yama_info[index].Count * 0.2f, yama[index].z);
                    c.yama_index1 = index;
                    Debug.Log("埋蔵:" + c.cardPos + ":" + c.index);
                    this.transform.position = c.cardPos;
                    GameMaster.yama_info[index].Push(this.gameObject);
                    GameMaster.player_list.Remove(this.gameObject);
                    c.BuriedProperty();
                    GameMaster.PlayerActionEnd();
                }
                else
                {
                    // A drop outside every box snaps the card back to its stored position without
                    // ending the turn.
                    this.transform.position = c.cardPos;
                }
            }
            else
            {
                this.transform.position = c.cardPos;
                Debug.Log("戻した:" + c.cardPos + ":" + c.index);
            }

            // Highlights are cleared whatever the drop did, so no pile stays lit after release.
            for (int i = 0; i < yama.Length; i++)
            {
                yama_select[i].GetComponent<Renderer>().material.color = default_color;
            }
        }
    }
    public void OnPointerEnter()
    {
        Card c = this.gameObject.GetComponent<Card>();
        c.ChangeCard();
    }

    /// <summary>
    /// Waits three seconds of scaled game time, then ends the player's action.
    /// </summary>
    IEnumerator sleep()
    {
        yield return new WaitForSeconds(3);
        GameMaster.PlayerActionEnd();
    }

}
