using UnityEngine;

public class CardChange : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }
    // Update is called once per frame
    void Update()
    {

    }
    // カード変更ボタン押したとき(汎用)
    public void OnClick()
    {
        // Every card in both GameMaster lists is toggled; an entry without a Card component throws
        // here.
        foreach (GameObject o in GameMaster.player_list)
        {
            Card c = o.GetComponent<Card>();
            c.ChangeCard();
        }
        foreach (GameObject o in GameMaster.enemy_list)
        {
            Card c = o.GetComponent<Card>();
            c.ChangeCard();
        }
    }
}
