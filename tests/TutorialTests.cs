/*
 * Drives the GameTutorial scene through Play's host commands. The pair TutorialMaster.progress and
 * click_count names the message line being shown. Walk takes one fresh tutorial from dig through
 * appraisal, levelling and burial to MyPage, checking the piles (yama_info) and hands after each
 * step. The tests run Walk from two entry points and also set the line by hand, to check that
 * lines waiting for an action ignore message taps.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class TutorialTests
{
    static (int, int) Line
    {
        get { return (TutorialMaster.progress, TutorialMaster.click_count); }
    }

    static Card Card(int index)
    {
        // The index is the card's place in card_list, not its place in a pile.
        return GameObject.Find("TutorialMaster").GetComponent<TutorialMaster>().card_list[index].GetComponent<Card>();
    }

    /// <summary>Tap the message until the given line; each tap shows the next line.</summary>
    static void TapTo(Play play, int progress, int click_count)
    {
        while (Line != (progress, click_count))
        {
            (int, int) before = Line;
            play.Do("tap MessageText");
            // A tap that fails to move the line fails the test here, so the loop can't spin
            // forever on a line that waits for an action.
            Assert.NotEqual(before, Line);
        }
    }

    /// <summary>The whole tutorial, just opened: each action on the line that asks for it, to MyPage.</summary>
    static void Walk(Play play)
    {
        Assert.Equal("GameTutorial", play.Scene);
        // All piles hold five cards at the start; on the second run of Walk this shows that the
        // tutorial has been reset.
        Assert.All(TutorialMaster.yama_info, pile => Assert.Equal(5, pile.Count));
        Assert.Equal("まずは山の宝石を\n『発掘』してみよう", Play.Text("MessageText"));
        TapTo(play, 0, 1);

        Assert.Contains("♪ dig", play.Do("drag card 4 " + Play.Hand));
        Assert.Equal((0, 2), Line);
        Assert.Equal(new[] { Card(4).gameObject }, TutorialMaster.player_list);
        // The dug card 4 came off pile 0, so pile 0 drops from 5 cards to 4.
        Assert.Equal(4, TutorialMaster.yama_info[0].Count);
        play.Do("tap card 4");
        Assert.Equal((0, 3), Line);
        Assert.Equal(Card(4).open_image_path, Play.Face(Card(4)));

        TapTo(play, 1, 2);
        Assert.Equal(new[] { Card(19).gameObject }, TutorialMaster.enemy_list);
        play.Do("tap card 19");
        // Appraisal takes two taps on the enemy's card, and only the second one logs the sound.
        Assert.Contains("♪ appraisal", play.Do("tap card 19"));
        Assert.Equal((1, 3), Line);
        Assert.True(Card(19).IsAppraisal);

        TapTo(play, 1, 4);
        play.Do("tap card 19");
        Assert.Equal((2, 0), Line);
        Assert.Equal(Card(19).close_image_path, Play.Face(Card(19)));

        TapTo(play, 2, 1);
        play.Do("tap card 3");
        Assert.Contains("♪ levelling", play.Do("tap card 3"));
        Assert.Equal((2, 2), Line);
        Assert.Equal(Card(2).gameObject, TutorialMaster.yama_info[0].Peek());
        // A Stack enumerates from its top, so Last is the bottom: levelling moved card 3 from the
        // top of pile 0 to its bottom, leaving card 2 on top.
        Assert.Equal(Card(3).gameObject, TutorialMaster.yama_info[0].Last());

        TapTo(play, 3, 2);
        // A drop outside every drop box leaves the line unchanged.
        play.Do("drag card 4 300 500");
        Assert.Equal((3, 2), Line);
        Assert.Contains("♪ burial", play.Do("drag card 4 " + Play.Box[0]));
        Assert.Equal((3, 3), Line);
        Assert.Equal(Card(4).gameObject, TutorialMaster.yama_info[0].Peek());
        Assert.Empty(TutorialMaster.player_list);
        // Buried while pile 0 still rises from its levelling, the gem rests one card above its top.
        play.Do("wait 3");
        // The two heights are 0.20 apart and are compared to 3 decimal places.
        Assert.Equal(2.84f, Card(2).transform.position.y, 3);
        Assert.Equal(3.04f, Card(4).transform.position.y, 3);

        TapTo(play, 4, 0);
        play.Do("tap MessageText");
        Assert.Equal("MyPage", play.Scene);
    }

    [Fact]
    public void The_whole_tutorial_runs_from_MyPage_and_again_from_the_end_of_the_rules()
    {
        Play play = new Play();
        play.Do("scene MyPage");
        play.Do("tap HowToPlayButton");
        Walk(play);
        // From the end of the rules, 38 message taps reach the tutorial again.
        play.Do("tap RuleButton");
        for (int i = 0; i < 38; i++)
        {
            play.Do("tap MessageText");
        }
        Walk(play);
    }

    [Fact]
    public void A_line_that_waits_for_an_action_holds_against_message_taps_and_other_actions_do_nothing()
    {
        Play play = new Play();
        play.Do("scene GameTutorial");
        foreach ((int, int) line in new[] { (0, 1), (0, 2), (1, 2), (1, 4), (2, 1), (3, 2) })
        {
            (TutorialMaster.progress, TutorialMaster.click_count) = line;
            play.Do("tap MessageText");
            Assert.Equal(line, Line);
        }

        (TutorialMaster.progress, TutorialMaster.click_count) = (0, 0);
        play.Do("drag card 4 " + Play.Hand);
        Assert.Empty(TutorialMaster.player_list);
        // On line (0,0) a drag to the hand digs nothing, and the card goes back to its own
        // cardPos.
        Assert.Equal(Card(4).cardPos, Card(4).transform.position);
        play.Do("tap card 9");
        play.Do("tap card 9");
        // The two taps on card 9 do not level it: it stays on top of pile 1.
        Assert.Equal(Card(9).gameObject, TutorialMaster.yama_info[1].Peek());
        Assert.Equal((0, 0), Line);

        // A levelled pile's gem let go on the burial line stays where it rests.
        (TutorialMaster.progress, TutorialMaster.click_count) = (2, 1);
        play.Do("tap card 9");
        play.Do("tap card 9");
        play.Do("wait 3");
        (TutorialMaster.progress, TutorialMaster.click_count) = (3, 2);
        play.Do("drag card 8 300 500");
        // The card comes to rest at 3.04, the same height as the gem buried in Walk.
        Assert.Equal(3.04f, Card(8).transform.position.y, 3);
    }
}
