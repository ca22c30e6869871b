/*
 * Tutorial card-change button: it runs ChangeCard on every card in the tutorial's player and enemy
 * lists, then moves TutorialMaster.click_count from 0 to 1 at progress 4 and from 1 to 2 at
 * progress 6, so repeated clicks within a step count once.
 */
using UnityEngine;

public class CardChangeTutorial : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }
    // Update is called once per frame
    void Update()
    {

    }
    // カード変更ボタン押したとき(完成チュートリアル時)
    public void OnClick()
    {
        foreach (GameObject o in TutorialMaster.player_list)
        {
            Card c = o.GetComponent<Card>();
            c.ChangeCard();
        }
        foreach (GameObject o in TutorialMaster.enemy_list)
        {
            Card c = o.GetComponent<Card>();
            c.ChangeCard();
        }
        if (TutorialMaster.progress == 4 && TutorialMaster.click_count == 0)
        {
            TutorialMaster.click_count = 1;
        }
        if (TutorialMaster.progress == 6 && TutorialMaster.click_count == 1)
        {
            TutorialMaster.click_count = 2;
        }
    }
}
