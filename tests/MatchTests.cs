/*
 * Plays whole matches through the Play harness and checks the static state that GameMaster keeps:
 * the piles in yama_info as stacks whose Peek is the top gem, the two hands, the money, the round
 * cost and the turn status. Each test first calls Match to reach GameScene with red chosen, then
 * PlayerTurn before acting, because a drag or tap outside the player's turn does nothing. Helpers
 * bend a match into a wanted position: Enemy forces a strategy through reflection, EnemyGem and
 * GameMaster.PlayerDig fill the hands without charging money or passing the turn, and Only and
 * EnemyHoldsRed set the gems' colours.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MatchTests
{
    /// <summary>
    /// The object is looked up by name on every call, so the component always belongs to the scene
    /// now loaded; it is needed for instance members such as round and the strategy field.
    /// </summary>
    static GameMaster Master
    {
        get { return GameObject.Find("GameMaster").GetComponent<GameMaster>(); }
    }

    static Card Top(int pile)
    {
        return GameMaster.yama_info[pile].Peek().GetComponent<Card>();
    }

    /// <summary>A match from MyPage with red chosen.</summary>
    static Play Match()
    {
        Play play = new Play();
        // Colour selection starts at 0 on MyPage, so one NextButton tap picks 1, which is red, as
        // the first test asserts.
        play.Do("scene MyPage");
        play.Do("tap NextButton");
        play.Do("tap GameStart");
        return play;
    }

    /// <summary>Waits for the player's turn and for the enemy's moves to come to rest.</summary>
    static void PlayerTurn(Play play)
    {
        play.WaitFor(() => GameMaster.status == GameMaster.GameState.PlayerAction);
        // PlayerAction can begin while the enemy's last gem is still moving, and positions read
        // before it settles would be mid-motion.
        play.Do("wait 2");
    }

    /// <summary>The enemy's next turns use this one of its nine strategies.</summary>
    static void Enemy(int pattern)
    {
        // The field is private, so reflection sets it; the value then holds for every later enemy
        // turn. Strategies are numbered from A at 0, so the test names call 7 H and 8 I.
        typeof(GameMaster).GetField("EnemyActionPattern", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(Master, pattern);
    }

    /// <summary>A pile's top card goes into the enemy's hand, as its dig leaves it.</summary>
    static Card EnemyGem(int pile)
    {
        GameObject gem = GameMaster.yama_info[pile].Pop();
        GameMaster.enemy_list.Add(gem);
        // Status 2 is the value an enemy dig leaves on the card; the gem is popped without any
        // charge and without a turn change.
        gem.GetComponent<Card>().status = 2;
        return gem.GetComponent<Card>();
    }

    [Fact]
    public void A_match_starts_with_forty_gems_in_eight_piles_of_five_1000M_each_and_a_round_cost()
    {
        Play play = Match();
        Assert.Equal("GameScene", play.Scene);
        Assert.All(GameMaster.yama_info, pile => Assert.Equal(5, pile.Count));
        Card[] cards = GameMaster.yama_info.SelectMany(pile => pile).Select(o => o.GetComponent<Card>()).ToArray();
        // Each index from 0 to 39 appears exactly once across the piles.
        Assert.Equal(Enumerable.Range(0, 40), cards.Select(c => c.index).OrderBy(i => i));
        // IsTop must be true for each pile's Peek and false for every gem below it.
        Assert.All(cards, c => Assert.Equal(GameMaster.yama_info[c.yama_index1].Peek() == c.gameObject, c.IsTop));
        // Counted by open_color, there are 12 gems of colour 0, 5 each of colours 1 to 4 and 8 of
        // colour 5, which makes 40.
        Assert.Equal(new[] { 12, 5, 5, 5, 5, 8 }, Enumerable.Range(0, 6).Select(color => cards.Count(c => c.open_color == color)));
        Assert.Equal(1, GameMaster.player_color);
        Assert.Equal("1000M", Play.Text("PlayerMoneyText"));
        Assert.Equal("1000M", Play.Text("EnemyMoneyText"));
        // The round cost is one of ten steps of 10M, from 30M to 120M.
        Assert.Contains(GameMaster.cost, new[] { 30, 40, 50, 60, 70, 80, 90, 100, 110, 120 });
        Assert.Equal(GameMaster.cost + "M", Play.Text("CostInfoText"));
        // The two turn labels always mirror each other: 先手 for the side that moves first and 後手
        // for the other.
        Assert.Equal(GameMaster.isFirstAction ? "先手" : "後手", Play.Text("PlayerTurnText"));
        Assert.Equal(GameMaster.isFirstAction ? "後手" : "先手", Play.Text("EnemyTurnText"));
    }

    [Fact]
    public void Dragging_a_top_gem_into_the_hand_digs_it_charges_the_cost_and_passes_the_turn()
    {
        Play play = Match();
        PlayerTurn(play);
        Card card = Top(0);
        int cost = GameMaster.cost;
        int height = GameMaster.yama_info[0].Count;

        // A drop away from the hand is refused: the gem snaps back to its cardPos and the turn
        // stays with the player.
        play.Do("drag card " + card.index + " 300 500");
        Assert.Equal(card.gameObject, GameMaster.yama_info[0].Peek());
        Assert.Equal(card.cardPos, card.transform.position);
        Assert.Equal(GameMaster.GameState.PlayerAction, GameMaster.status);

        // Aimed at the pile's bottom gem, the pointer reaches the top gem that covers it.
        Card covered = GameMaster.yama_info[0].Last().GetComponent<Card>();
        Assert.Contains("♪ dig", play.Do("drag card " + covered.index + " " + Play.Hand));
        // Only the covering top gem is taken; the bottom gem keeps status 0 and stays in the pile.
        Assert.Equal(new[] { card.gameObject }, GameMaster.player_list);
        Assert.Equal(0, covered.status);
        Assert.Equal(height - 1, GameMaster.yama_info[0].Count);
        Assert.True(card.transform.position.z < -5.9f);
        // The cost is charged once, so a 30M round leaves 970M, both in the field and in the text.
        Assert.Equal(1000 - cost, GameMaster.player_money);
        Assert.Equal(1000 - cost + "M", Play.Text("PlayerMoneyText"));
        Assert.Equal(GameMaster.GameState.EnemyAction, GameMaster.status);

        // Out of the player's turn a drag does nothing.
        Card other = Top(1);
        play.Do("drag card " + other.index + " " + Play.Hand);
        Assert.Equal(other.gameObject, GameMaster.yama_info[1].Peek());
    }

    [Fact]
    public void A_double_tap_on_an_enemy_gem_appraises_it_face_up_for_good_and_passes_the_turn()
    {
        Play play = Match();
        PlayerTurn(play);
        Card card = EnemyGem(0);
        string tap = "tap card " + card.index;

        // The 1.5 seconds between the first two taps are too long for a double tap, so no
        // appraisal happens; the third tap comes straight after the second and completes the pair.
        play.Do(tap);
        play.Do("wait 1.5");
        play.Do(tap);
        Assert.False(card.IsAppraisal);
        Assert.Contains("♪ appraisal", play.Do(tap));
        Assert.True(card.IsAppraisal);
        Assert.Equal(GameMaster.GameState.EnemyAction, GameMaster.status);

        // An appraised enemy gem shows its open face; hovering turns it to the closed face for
        // about a second before the open face returns.
        play.Do("wait 1");
        Assert.Equal(card.open_image_path, Play.Face(card));
        play.Do("hover card " + card.index);
        Assert.Equal(card.close_image_path, Play.Face(card));
        play.Do("wait 1");
        Assert.Equal(card.open_image_path, Play.Face(card));
    }

    [Fact]
    public void A_double_tap_on_a_top_gem_levels_its_pile()
    {
        Play play = Match();
        PlayerTurn(play);
        GameObject top = GameMaster.yama_info[2].Peek();
        GameObject below = GameMaster.yama_info[2].ElementAt(1);
        int count = GameMaster.yama_info[2].Count;

        play.Do("tap card " + Top(2).index);
        // Levelling moves the top gem to the bottom: the count is unchanged and the gem that was
        // below becomes the new top.
        Assert.Contains("♪ levelling", play.Do("tap card " + Top(2).index));
        Assert.Equal(count, GameMaster.yama_info[2].Count);
        Assert.Equal(below, GameMaster.yama_info[2].Peek());
        Assert.Equal(top, GameMaster.yama_info[2].Last());
        Assert.True(below.GetComponent<Card>().IsTop);
        Assert.False(top.GetComponent<Card>().IsTop);
        Assert.Equal(GameMaster.GameState.EnemyAction, GameMaster.status);
        // The bottom slot of a pile has y 2.24, the base used in the burial test below.
        Assert.Equal(2.24f, top.GetComponent<Card>().cardPos.y, 3);
    }

    [Fact]
    public void Dragging_an_unappraised_hand_gem_onto_a_drop_box_buries_it_on_that_pile()
    {
        Play play = Match();
        PlayerTurn(play);
        // Strategy 0 is fixed so the enemy's answer in between is the same on every run.
        Enemy(0);
        Card dug = Top(0);
        play.Do("drag card " + dug.index + " " + Play.Hand);
        Card appraised = Top(1);
        // PlayerDig puts pile 1's top gem straight into the hand while the enemy is acting, which
        // gives the player a second gem to appraise.
        GameMaster.PlayerDig(1);
        PlayerTurn(play);

        // An appraised gem in the hand cannot be buried: the drop is refused, the gem stays in
        // player_list and returns to its slot.
        appraised.Appraisal();
        Vector3 slot = appraised.cardPos;
        play.Do("drag card " + appraised.index + " " + Play.Box[3]);
        Assert.Contains(appraised.gameObject, GameMaster.player_list);
        Assert.Equal(slot, appraised.transform.position);

        slot = dug.cardPos;
        play.Do("drag card " + dug.index + " 300 500");
        Assert.Equal(slot, dug.transform.position);
        Assert.Equal(GameMaster.GameState.PlayerAction, GameMaster.status);

        int height = GameMaster.yama_info[3].Count;
        Assert.Contains("♪ burial", play.Do("drag card " + dug.index + " " + Play.Box[3]));
        Assert.Equal(dug.gameObject, GameMaster.yama_info[3].Peek());
        Assert.DoesNotContain(dug.gameObject, GameMaster.player_list);
        Assert.Equal(3, dug.yama_index1);
        // Each gem in a pile adds 0.2 to y, so a pile 5 high puts the buried gem in the sixth slot
        // at 2.24 + 1.0 = 3.24.
        Assert.Equal(2.24f + height * 0.2f, dug.transform.position.y, 3);
        Assert.Equal(GameMaster.GameState.EnemyAction, GameMaster.status);
    }

    /// <summary>
    /// The player levels pile 4 and the enemy with this strategy answers; returns what was printed
    /// until the player's next turn.
    /// </summary>
    static string EnemyAnswers(Play play, int pattern)
    {
        Enemy(pattern);
        // Two quick taps on pile 4's top level that pile, which ends the player's move and starts
        // the enemy's.
        play.Do("tap card " + Top(4).index);
        play.Do("tap card " + Top(4).index);
        return play.WaitFor(() => GameMaster.status == GameMaster.GameState.PlayerAction);
    }

    [Theory]
    [InlineData(0)]
    [InlineData(1)]
    [InlineData(2)]
    [InlineData(3)]
    [InlineData(4)]
    [InlineData(5)]
    [InlineData(6)]
    [InlineData(7)]
    [InlineData(8)]
    public void Each_enemy_strategy_finishes_its_turn_and_hands_the_turn_back(int pattern)
    {
        Play play = Match();
        PlayerTurn(play);
        // Both hands hold gems, so that the burying and appraising strategies find some.
        GameMaster.PlayerDig(0);
        GameMaster.PlayerDig(1);
        EnemyGem(2);
        EnemyGem(3);

        string log = EnemyAnswers(play, pattern);
        // The taps' own levelling sound is printed before WaitFor starts, so a ♪ in this log means
        // the enemy made a move.
        Assert.Contains("♪", log);
        Assert.Equal("GameScene", play.Scene);
    }

    /// <summary>The card may be of this colour and of no other.</summary>
    static void Only(Card card, int color)
    {
        // Colour 0 leaves every flag false; 1 to 5 set exactly one flag, in the order red, blue,
        // yellow, green, white.
        card.isRed = color == 1;
        card.isBlue = color == 2;
        card.isYellow = color == 3;
        card.isGreen = color == 4;
        card.isWhite = color == 5;
    }

    /// <summary>
    /// Every gem in the enemy's hand, with those it may have dug already, is red, and the player
    /// moves first, so the enemy answers the player's next move in the same round.
    /// </summary>
    static List<GameObject> EnemyHoldsRed()
    {
        // The hand is copied before the enemy moves, so the returned list is what it held before
        // its answer.
        List<GameObject> hand = GameMaster.enemy_list.ToList();
        hand.ForEach(gem => gem.GetComponent<Card>().open_color = 1);
        GameMaster.isFirstAction = true;
        return hand;
    }

    [Fact]
    public void Strategy_H_digs_for_a_colour_its_hand_lacks()
    {
        Play play = Match();
        PlayerTurn(play);
        EnemyGem(2);
        Card red = Top(0), blue = Top(1);
        Only(red, 1);
        Only(blue, 2);
        // 30M is the lowest round cost.
        GameMaster.cost = 30;

        EnemyHoldsRed();
        EnemyAnswers(play, 7);
        // The red pile's top stays put while the blue gem enters the enemy's hand, so the dig went
        // for the colour its all-red hand lacked.
        Assert.Equal(red.gameObject, GameMaster.yama_info[0].Peek());
        Assert.Contains(blue.gameObject, GameMaster.enemy_list);
    }

    [Fact]
    public void Strategy_I_keeps_the_colour_its_hand_holds_most()
    {
        Play play = Match();
        PlayerTurn(play);
        // With enemy_color 3, the red gems are not the enemy's own colour, so keeping both shows
        // the choice follows the hand's count.
        GameMaster.enemy_color = 3;
        EnemyGem(2);
        EnemyGem(3);

        List<GameObject> hand = EnemyHoldsRed();
        EnemyAnswers(play, 8);
        Assert.All(hand, gem => Assert.Contains(gem, GameMaster.enemy_list));
    }

    [Theory]
    [InlineData("round 30")]
    [InlineData("pile empty")]
    [InlineData("eight in a hand")]
    [InlineData("money gone")]
    public void Each_end_condition_loads_the_result_with_both_hands(string condition)
    {
        Play play = Match();
        PlayerTurn(play);
        Enemy(0);
        // The enemy holds a gem, so enemy_result has one to compare with its hand.
        EnemyGem(5);
        if (condition == "round 30")
        {
            // From round 30, the levelling move is enough to end the match.
            Master.round = 30;
            play.Do("tap card " + Top(4).index);
            play.Do("tap card " + Top(4).index);
        }
        else
        {
            if (condition == "pile empty")
            {
                // Pile 0 is cut to its top gem alone, so the drag below digs it empty.
                GameMaster.yama_info[0] = new Stack<GameObject>(new[] { GameMaster.yama_info[0].Peek() });
            }
            else if (condition == "eight in a hand")
            {
                // Seven direct digs from piles 1 to 7 plus the drag from pile 0 make eight gems.
                for (int i = 1; i <= 7; i++)
                {
                    GameMaster.PlayerDig(i);
                }
            }
            else
            {
                // Money equal to the cost drops to 0M with the next dig.
                GameMaster.player_money = GameMaster.cost;
            }
            play.Do("drag card " + Top(0).index + " " + Play.Hand);
        }

        play.WaitFor(() => play.Scene == "GameResult", 10);
        // The results must match both hands gem for gem and in the same order.
        Assert.NotEmpty(GameMaster.player_result.Concat(GameMaster.enemy_result));
        Assert.Equal(GameMaster.player_list, GameMaster.player_result.Select(c => c.gameObject));
        Assert.Equal(GameMaster.enemy_list, GameMaster.enemy_result.Select(c => c.gameObject));
    }

    [Fact]
    public void CardChange_flips_both_hands_K_plays_the_test_sound_and_DeleteObject_closes()
    {
        Play play = Match();
        PlayerTurn(play);
        Enemy(0);
        Card mine = Top(0);
        play.Do("drag card " + mine.index + " " + Play.Hand);
        Card theirs = EnemyGem(1);
        // Before the button, the player's own unappraised gem shows its closed face and the
        // appraised enemy gem its open one.
        theirs.Appraisal();
        play.Do("wait 1");
        Assert.Equal(mine.close_image_path, Play.Face(mine));
        Assert.Equal(theirs.open_image_path, Play.Face(theirs));

        // CardChange swaps the faces on both hands for about a second, after which each gem shows
        // its usual face again.
        play.Do("tap CardChangeButton");
        Assert.Equal(mine.open_image_path, Play.Face(mine));
        Assert.Equal(theirs.close_image_path, Play.Face(theirs));
        play.Do("wait 1");
        Assert.Equal(mine.close_image_path, Play.Face(mine));
        Assert.Equal(theirs.open_image_path, Play.Face(theirs));

        Assert.Contains("♪ se", play.Do("key K"));
        play.Do("tap DeleteObject");
        Assert.False(Play.Shown("DeleteObject"));
    }
}
