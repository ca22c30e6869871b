using UnityEngine;

/// <summary>
/// Drives one card's taps, drags and release in the game tutorial; the click, drag and dig or burial
/// act only on the line whose message asks for that action and then move the tutorial on, while the
/// pointer-enter card change acts on every line and a release elsewhere returns the card to cardPos.
/// </summary>
public class DragTutorial : MonoBehaviour
{
    /// <summary>
    /// On page 0 line 2 a click on the dug gem and on page 1 line 4 one on the appraised gem move on,
    /// the gem having been flipped by OnPointerEnter; page 1 line 2 appraises the enemy's gem and
    /// page 2 line 1 levels a pile on the second click.
    /// </summary>
    public void OnClick()
    {
        Card c = this.gameObject.GetComponent<Card>();
        int progress = TutorialMaster.progress;
        int click_count = TutorialMaster.click_count;
        if (progress == 0 && click_count == 2 && TutorialMaster.player_list.Contains(this.gameObject))
        {
            NextMessage(0, 3);
        }
        else if (progress == 1 && click_count == 4 && c.IsAppraisal)
        {
            NextMessage(2, 0);
        }
        else if ((progress == 1 && click_count == 2 && TutorialMaster.enemy_list.Contains(this.gameObject)) || (progress == 2 && click_count == 1 && IsTop()))
        {
            // Two-click action as in DragTest: the first click only marks the card selected.
            if (!c.IsSelect)
            {
                c.IsSelect = true;
                return;
            }
            c.IsSelect = false;
            if (progress == 1)
            {
                c.Appraisal();  // 鑑定
                NextMessage(1, 3);
            }
            else
            {
                TutorialMaster.SoilPreparation(c.yama_index1);  // 整地
                NextMessage(2, 2);
            }
        }
    }

    /// <summary>
    /// Only a pile's top card on the dig line, or the player's unappraised card on the burial line,
    /// follows the pointer.
    /// </summary>
    public void OnDrag()
    {
        Card c = this.gameObject.GetComponent<Card>();
        if ((IsDigLine() && IsTop()) || (IsBuryLine() && TutorialMaster.player_list.Contains(this.gameObject) && !c.IsAppraisal))
        {
            Vector3 p = Input.mousePosition;
            // The same depth as DragTest, so that the hand area and the drop boxes fit.
            p.z = 10.0f;
            this.transform.position = Camera.main.ScreenToWorldPoint(p);
        }
    }

    public void OnPointerUp()
    {
        Card c = this.gameObject.GetComponent<Card>();
        // A pile's top card released below z = -5.9, as in DragTest, is dug; UpdateStatus then lays
        // it into its hand slot.
        if (IsDigLine() && IsTop() && -5.9 > this.transform.position.z)
        {
            c.Dig();  // 発掘
            c.status = 1;
            TutorialMaster.PlayerDig(c.yama_index1);
            NextMessage(0, 2);
        }
        else if (IsBuryLine() && TutorialMaster.player_list.Contains(this.gameObject) && !c.IsAppraisal)
        {
            // 9 means the card was released outside every drop box.
            int index = DragTest.SelectYama(this.transform.position);
            if (index != 9)
            {
                // The card goes one card height above the point where the pile's top card rests.
                Vector3 top = TutorialMaster.yama_info[index].Peek().GetComponent<Card>().cardPos;
                c.cardPos = new Vector3(top.x, top.y + 0.2f, top.z);
                c.yama_index1 = index;
                Debug.Log("埋蔵:" + c.cardPos + ":" + c.index);
                this.transform.position = c.cardPos;
                // Replaces the tween that UpdateStatus runs every frame toward the hand slot.
                iTween.MoveTo(this.gameObject, iTween.Hash("x", c.cardPos.x, "y", c.cardPos.y, "z", c.cardPos.z, "time", 1.0f));
                TutorialMaster.yama_info[index].Push(this.gameObject);
                TutorialMaster.player_list.Remove(this.gameObject);
                c.BuriedProperty();  // 埋蔵
                NextMessage(3, 3);
            }
            else
            {
                // A miss returns the hand card to its slot.
                this.transform.position = c.cardPos;
            }
        }
        else
        {
            this.transform.position = c.cardPos;
        }
    }

    public void OnPointerEnter()
    {
        Card c = this.gameObject.GetComponent<Card>();
        c.ChangeCard();
    }

    bool IsDigLine()
    {
        return TutorialMaster.progress == 0 && TutorialMaster.click_count == 1;
    }

    bool IsBuryLine()
    {
        return TutorialMaster.progress == 3 && TutorialMaster.click_count == 2;
    }

    bool IsTop()
    {
        Card c = this.gameObject.GetComponent<Card>();
        return c.status == 0 && TutorialMaster.yama_info[c.yama_index1].Peek() == this.gameObject;
    }

    void NextMessage(int progress, int click_count)
    {
        TutorialMaster.progress = progress;
        TutorialMaster.click_count = click_count;
    }
}
